/*
 * Assembles the clan screen's sections. It creates and injects the section controllers, builds
 * their view objects, hides them and parents them under the screen's main container. Next it runs
 * the installer declared by every element factory holder beneath that container, and finally hands
 * each controller its view. The order matters: views must sit in the container before the holder
 * search, and controllers get their views only after those nested installers have run.
 */
using System;

using Mothership;
using Mothership.GUI.Clan;

using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;

using UnityEngine;

internal sealed class ClanSectionsBootstrapper : ViewInstaller
{
    [Inject]
    internal IMonoBehaviourFactory MonoBehaviourFactory { private get; set; }

    [Inject]
    internal IGameObjectFactory GameObjectFactory { private get; set; }

    [Inject]
    internal IContainer Container { private get; set; }

    [Inject]
    internal IContextNotifer ContextNotifier { private get; set; }

    public void Install(GameObject screenObject)
    {
        // Container.Inject fills each new controller's dependencies and returns the same instance
        // for use through its interface.
        IClanSectionController createClanController = Container.Inject(new CreateClanPresenter());
        IClanSectionController socialScreenController = Container.Inject(new ClanSocialScreen());
        IClanSectionController searchController = Container.Inject(new ClanSearchController());
        IClanSectionController invitesController = Container.Inject(new ClanInvitesMediator());
        YourClanEditingController editingController = Container.Inject(new YourClanEditingController());

        // Only the social screen controller is registered as a framework destruction listener.
        ContextNotifier.AddFrameworkDestructionListener(socialScreenController as ClanSocialScreen);

        ClanSectionViewBase createClanView = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517033120)).GetComponent<ClanSectionViewBase>();
        // The your-clan object carries both the section view and the editing view, so it is built
        // once and both components are taken from it.
        GameObject yourClanObject = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517033103));
        ClanSectionViewBase yourClanView = yourClanObject.GetComponent<ClanSectionViewBase>();
        YourClanEditingView editingView = yourClanObject.GetComponent<YourClanEditingView>();
        ClanSectionViewBase searchView = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517033069)).GetComponent<ClanSectionViewBase>();
        ClanSectionViewBase invitesView = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517033041)).GetComponent<ClanSectionViewBase>();

        createClanView.Hide();
        yourClanView.Hide();
        searchView.Hide();
        invitesView.Hide();

        ClanScreen clanScreen = screenObject.GetComponent<ClanScreen>();
        Transform container = clanScreen.ClanMainContainer.transform;

        createClanView.transform.parent = container;
        yourClanView.transform.parent = container;
        searchView.transform.parent = container;
        invitesView.transform.parent = container;

        // includeInactive is true, so holders on inactive objects are found too. Each holder's
        // guiElementFactoryType needs a parameterless constructor and must be a ViewInstaller, or
        // creation or the Install call throws.
        foreach (IGuiElementFactoryHolder holder in container.GetComponentsInChildren<IGuiElementFactoryHolder>(true))
        {
            GameObject elementObject = (holder as MonoBehaviour).gameObject;
            object installer = Activator.CreateInstance(holder.guiElementFactoryType);
            Container.Inject(installer);
            (installer as ViewInstaller).Install(elementObject);
        }

        // Editing is wired both ways: the controller gets the view and the view gets the
        // controller.
        createClanController.SetView(createClanView);
        editingController.SetEditingView(editingView);
        editingView.InjectController(editingController);
        socialScreenController.SetView(yourClanView);
        searchController.SetView(searchView);
        invitesController.SetView(invitesView);
    }
}
