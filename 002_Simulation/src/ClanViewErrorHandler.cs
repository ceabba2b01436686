using Mothership;
using Robocraft.GUI;
using UnityEngine;

internal sealed class ClanViewErrorHandler
{
    private GuiComponentFactory guiFactory;

    public ClanViewErrorHandler()
    {
    }

    [Svelto.IoC.Inject]
    internal GuiComponentFactory GuiFactory
    {
        get
        {
            return this.guiFactory;
        }
        private set
        {
            this.guiFactory = value;
        }
    }

    public void ShowErrorLabel(CreateClanView a)
    {
        ViewReferences viewReferences = this.GuiFactory.__n10a377eee08851c9e5f0449e(GUIComponentType.TextLabel, null, a.errorLabelTemplate, true);
        viewReferences.EntityView.__n4bc6b6f92af92335bbef9fc7(ObfuscatedStrings.GetString(1517035359));
        viewReferences.EntityView.__nca4a16134314bcde2dd2534e();
        viewReferences.EntityData.ReparentOnly(a.errorLabelTemplate.transform.parent);
    }
}
