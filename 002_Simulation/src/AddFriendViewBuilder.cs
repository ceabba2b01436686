/*
 * Builds the add-friend view when it is installed. It takes the Mothership.AddFriendView component
 * from the object, creates a bye controller through the injection container, and links the view
 * and controller both ways. Then it wraps five existing widgets (three buttons, a text entry and a
 * text label) as GUI elements. Container and ComponentFactory must be injected before Install
 * runs.
 */
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class AddFriendViewBuilder : ViewInstaller
{
	public void Install(GameObject view)
	{
		Mothership.AddFriendView component = view.GetComponent<Mothership.AddFriendView>();
		// The controller comes from Container.Inject, so it goes through the container before the
		// view receives it.
		bye controller = Container.Inject<bye>(new bye());
		component.InjectController(controller);
		controller.znc(component);
		// Each widget goes through the same steps: create an element around it, rename it, apply
		// the modifications, then reparent it under that widget's parent.
		ViewReferences references = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.inviteFriendButton, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517030610));
		references.EntityView.ApplyModifications();
		references.EntityData.ReparentOnly(component.inviteFriendButton.transform.parent);
		references = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.closeFriendInvitationButton, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517030583));
		references.EntityView.ApplyModifications();
		references.EntityData.ReparentOnly(component.closeFriendInvitationButton.transform.parent);
		references = ComponentFactory.CreateElement(GUIComponentType.Button, null, component.dismissButton, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517030545));
		references.EntityView.ApplyModifications();
		references.EntityData.ReparentOnly(component.dismissButton.transform.parent);
		references = ComponentFactory.CreateElement(GUIComponentType.TextEntry, null, component.playerNameTextField, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517030448));
		references.EntityView.ApplyModifications();
		references.EntityData.ReparentOnly(component.playerNameTextField.transform.parent);
		// Only the text entry is also moved to the text field's world position after reparenting.
		references.ViewObject.transform.position = component.playerNameTextField.transform.position;
		references = ComponentFactory.CreateElement(GUIComponentType.TextLabel, null, component.errorLabel, true);
		references.EntityView.RenameGUIElement(ObfuscatedStrings.GetString(1517031413));
		references.EntityView.ApplyModifications();
		// The error label is reparented to the view root instead of the label's own parent, and it
		// starts inactive.
		references.EntityData.ReparentOnly(view.transform);
		references.ViewObject.SetActive(false);
	}
	
	[Inject]
	internal Svelto.IoC.IContainer Container
	{
		private get
		{
			return this.container;
		}
		set
		{
			this.container = value;
		}
	}
	
	[Inject]
	internal GuiComponentFactory ComponentFactory
	{
		private get
		{
			return this.componentFactory;
		}
		set
		{
			this.componentFactory = value;
		}
	}

	private Svelto.IoC.IContainer container;
	
	private GuiComponentFactory componentFactory;
}
