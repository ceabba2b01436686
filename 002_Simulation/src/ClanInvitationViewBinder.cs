/*
 * Binds the clan invitation screen to its logic and to the GUI framework. Install takes the
 * ClanInvitationView on the given root, builds a ClanInvitationPresenter through the container and
 * links presenter and view to each other. It then wraps five existing child objects (three
 * buttons, a text entry and an error label) as factory GUI elements. Each wrap runs in the same
 * order: create, rename with a looked-up string, apply modifications, reparent. Container and
 * ComponentFactory must be injected before Install is called.
 */
using Mothership;
using Mothership.GUI.Clan;
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class ClanInvitationViewBinder : ViewInstaller
{
    [Inject]
    internal IContainer Container
    {
        private get
        {
            return container;
        }

        set
        {
            container = value;
        }
    }

    [Inject]
    internal GuiComponentFactory ComponentFactory
    {
        private get
        {
            return componentFactory;
        }

        set
        {
            componentFactory = value;
        }
    }

    public void Install(GameObject root)
    {
        ClanInvitationView component = root.GetComponent<ClanInvitationView>();
        // The new presenter goes through the container first, so its own injected members are set
        // before the view or any button can reach it.
        ClanInvitationPresenter presenter = Container.Inject<ClanInvitationPresenter>(new ClanInvitationPresenter());
        component.InjectController(presenter);
        presenter.SetView(component);
        // The view object passed in is the control already in the scene. ReparentOnly then puts
        // the created element under that control's own parent.
        ViewReferences viewReferences = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.inviteClanButton, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517038074));
        viewReferences.EntityView.ApplyModifications();
        viewReferences.EntityData.ReparentOnly(component.inviteClanButton.transform.parent);
        viewReferences = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.closeClanInvitationButton, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517038049));
        viewReferences.EntityView.ApplyModifications();
        viewReferences.EntityData.ReparentOnly(component.closeClanInvitationButton.transform.parent);
        viewReferences = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.dismissSuccesfulPopupButton, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517038017));
        viewReferences.EntityView.ApplyModifications();
        viewReferences.EntityData.ReparentOnly(component.dismissSuccesfulPopupButton.transform.parent);
        viewReferences = ComponentFactory.CreateElement(GUIComponentType.TextEntry, null, component.playerNameTextField, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517030448));
        viewReferences.EntityView.ApplyModifications();
        viewReferences.EntityData.ReparentOnly(component.playerNameTextField.transform.parent);
        // Unlike the other four controls, the error label is reparented under the root object
        // itself rather than under its own parent.
        viewReferences = ComponentFactory.CreateElement(GUIComponentType.TextLabel, null, component.errorLabel, true);
        viewReferences.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517037916));
        viewReferences.EntityView.ApplyModifications();
        viewReferences.EntityData.ReparentOnly(root.transform);
    }

    private Svelto.IoC.IContainer container;

    private GuiComponentFactory componentFactory;
}
