using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class ComponentViewBinder
{
	[Inject]
	internal GuiComponentFactory GuiFactory { private get; set; }

	public void Bind(MonoBehaviour view, ClanSearchContext context)
	{
		foreach (MonoBehaviour child in view.GetComponentsInChildren<MonoBehaviour>(true))
		{
			GUIComponentType type;
			if (!TryGetComponentType(child, out type))
				continue;

			ViewReferences references = GuiFactory.CreateElement(type, context, child.gameObject, false);
			references.EntityView.RenameGUIElement(child.gameObject.name);
			references.EntityView.ApplyModifications();
		}
	}

	private static bool TryGetComponentType(MonoBehaviour child, out GUIComponentType type)
	{
		if (child is GenericButtonComponentView)
			type = GUIComponentType.Button;
		else if (child is GenericTextEntryComponentView)
			type = GUIComponentType.TextEntry;
		else if (child is GenericTextLabelComponentView)
			type = GUIComponentType.TextLabel;
		else if (child is GenericImageComponentView)
			type = GUIComponentType.Image;
		else if (child is GenericPopUpListComponentView)
			type = GUIComponentType.PopUpList;
		else if (child is GenericExpandeableListComponentView)
			type = GUIComponentType.ExpandeableList;
		else
		{
			type = GUIComponentType.List;
			return false;
		}
		return true;
	}
}
