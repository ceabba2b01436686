using System;

internal interface IGuiElementFactoryHolder
{
	Type guiElementFactoryType { get; }
}
