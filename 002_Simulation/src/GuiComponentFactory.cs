using System;
using Robocraft.GUI;
using UnityEngine;

internal interface GuiComponentFactory
{
	void RegisterObjectInjectionCallback(string name, Type viewType, Type componentType);

	ViewReferences BuildByType(GUIComponentType type, ClanSearchContext dataSource, GameObject template, bool instantiate);

	ViewReferences BuildByName(string name, ClanSearchContext dataSource, GameObject template, bool instantiate);
}
