/*
 * Installs a clan button view: a new ClanButtonController gets its dependencies from the injected
 * container, and then the view and the controller are given references to each other.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class ClanButtonInjector : ViewInstaller
{
    [Inject]
    internal IContainer Container { private get; set; }

    public void Install(GameObject view)
    {
        Mothership.GUI.Clan.ButtonView buttonView = view.GetComponent<Mothership.GUI.Clan.ButtonView>();
        ClanButtonController controller = Container.Inject<ClanButtonController>(new ClanButtonController());
        buttonView.InjectController(controller);
        controller.SetView(buttonView);
    }
}
