using System;
using Robocraft.GUI;
using UnityEngine;

internal interface GuiComponentFactory
{
	void RegisterObjectInjectionCallback(string name, Type viewType, Type componentType);

	ViewReferences BuildByType(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate);

	ViewReferences BuildByName(string name, ClanSearchContext dataSource, GameObject template, bool instantiate);

	void __ne6ec252c656baa1887572de1(string name, Type viewType, Type componentType) { RegisterObjectInjectionCallback(name, viewType, componentType); }

	ViewReferences __n10a377eee08851c9e5f0449e(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate) { return BuildByType(type, dataSource, template, instantiate); }

	ViewReferences CreateElement(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate) { return BuildByType(type, dataSource, template, instantiate); }

	ViewReferences __n5b687d7b0737a68de4acd5a0(string name, ClanSearchContext dataSource, GameObject template, bool instantiate) { return BuildByName(name, dataSource, template, instantiate); }

	ViewReferences CreateList(string name, ClanSearchContext dataSource, GameObject template, bool instantiate) { return BuildByName(name, dataSource, template, instantiate); }
}
