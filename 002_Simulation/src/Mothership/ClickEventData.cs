using UnityEngine;

namespace Mothership
{
	public sealed class ClickEventData
	{
		public readonly UIWidget widget;

		public readonly int index;

		public readonly string name;

		public readonly MouseButton mouseButton;

		public ClickEventData(UIWidget widget, int index, string name, MouseButton mouseButton)
		{
			this.widget = widget;
			this.index = index;
			this.name = name;
			this.mouseButton = mouseButton;
		}
	}
}
