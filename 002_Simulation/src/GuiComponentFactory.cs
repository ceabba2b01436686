using System;
using Robocraft.GUI;
using UnityEngine;

internal interface GuiComponentFactory
{
	void RegisterObjectInjectionCallback(string name, Type viewType, Type componentType);

	ViewReferences CreateElement(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate);

	ViewReferences CreateList(string name, ClanSearchContext dataSource, GameObject template, bool instantiate);
}
