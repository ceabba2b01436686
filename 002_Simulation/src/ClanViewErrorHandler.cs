/*
 * Adds an error text label to a clan creation view by cloning the view's error label template
 * through an injected GUI factory.
 */
using Mothership;
using Robocraft.GUI;
using UnityEngine;

internal sealed class ClanViewErrorHandler
{
    private GuiComponentFactory guiFactory;

    public ClanViewErrorHandler()
    {
    }

    /// <summary>
    /// Filled in by Svelto injection through the private setter, and must be set before
    /// ShowErrorLabel is called.
    /// </summary>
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
        ViewReferences viewReferences = this.GuiFactory.CreateElement(GUIComponentType.TextLabel, null, a.errorLabelTemplate, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517035359));
        viewReferences.EntityView.ApplyModifications();
        // Reparenting to the template's parent puts the new label beside the template.
        viewReferences.EntityData.ReparentOnly(a.errorLabelTemplate.transform.parent);
    }
}
