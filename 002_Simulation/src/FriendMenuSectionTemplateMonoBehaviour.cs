using System;
using UnityEngine;

internal sealed class FriendMenuSectionTemplateMonoBehaviour : MonoBehaviour, IGuiElementFactoryHolder
{
	public string guiElementFactoryTypeName;

	public Type guiElementFactoryType
	{
		get { return Type.GetType(guiElementFactoryTypeName); }
	}
}
