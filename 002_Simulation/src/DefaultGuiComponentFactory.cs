using System;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class DefaultGuiComponentFactory : GuiComponentFactory
{
	private readonly Dictionary<string, KeyValuePair<Type, Type>> _registeredComponents = new Dictionary<string, KeyValuePair<Type, Type>>();

	private readonly Dictionary<GUIComponentType, KeyValuePair<Type, Type>> _componentsByType = new Dictionary<GUIComponentType, KeyValuePair<Type, Type>>
	{
		{ GUIComponentType.Button, new KeyValuePair<Type, Type>(typeof(GenericButtonComponentView), typeof(GenericButtonComponent)) },
		{ GUIComponentType.TextEntry, new KeyValuePair<Type, Type>(typeof(GenericTextEntryComponentView), typeof(TextEntryComponent)) },
		{ GUIComponentType.TextLabel, new KeyValuePair<Type, Type>(typeof(GenericTextLabelComponentView), typeof(GenericTextLabelComponent)) },
		{ GUIComponentType.Image, new KeyValuePair<Type, Type>(typeof(GenericImageComponentView), typeof(aqu)) },
		{ GUIComponentType.PopUpList, new KeyValuePair<Type, Type>(typeof(GenericPopUpListComponentView), typeof(ClanTypePopUp)) },
		{ GUIComponentType.ExpandeableList, new KeyValuePair<Type, Type>(typeof(GenericExpandeableListComponentView), typeof(ExpandableListPresenter<ComponentViewData>)) }
	};

	[Inject]
	internal IContainer Container { private get; set; }

	public void RegisterObjectInjectionCallback(string name, Type viewType, Type componentType)
	{
		_registeredComponents[name] = new KeyValuePair<Type, Type>(viewType, componentType);
	}

	public ViewReferences CreateElement(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate)
	{
		KeyValuePair<Type, Type> types;
		if (!_componentsByType.TryGetValue(type, out types))
			throw new ArgumentException();

		return Build(types.Key, types.Value, dataSource, template, instantiate);
	}

	public ViewReferences CreateList(string name, ClanSearchContext dataSource, GameObject template, bool instantiate)
	{
		KeyValuePair<Type, Type> types;
		if (!_registeredComponents.TryGetValue(name, out types))
			throw new ArgumentException();

		return Build(types.Key, types.Value, dataSource, template, instantiate);
	}

	private ViewReferences Build(Type viewType, Type componentType, ClanSearchContext dataSource, GameObject template, bool instantiate)
	{
		GameObject viewObject = template;
		if (instantiate)
		{
			viewObject = UnityEngine.Object.Instantiate(template) as GameObject;
			viewObject.name = template.name;
		}

		IComponentView view = viewObject.GetComponent(viewType) as IComponentView;
		if (view == null)
			view = viewObject.AddComponent(viewType) as IComponentView;
		Container.Inject(view);

		ScreenComponentBase component = (ScreenComponentBase)Activator.CreateInstance(componentType, true);
		Container.Inject(component);
		component.SetView(view);
		GenericComponentViewBase listener = view as GenericComponentViewBase;
		if (listener != null)
			listener.Component = component;
		if (dataSource != null)
			component.SetPresenter(dataSource);

		return new ViewReferences(viewObject, component, view);
	}
}
