using Svelto.IoC;
using UnityEngine;

internal sealed class PartyPopupMenuSetup
{
    [Inject]
    internal PartyPopupMenu PartyMenu { private get; set; }

    public void Setup(GameObject menuObject)
    {
        PartyMenu.AttachView(menuObject.GetComponent<Robocraft.GUI.GenericPopupMenuView>());
    }
}
