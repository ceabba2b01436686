using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class GenericButtonComponentView : GenericComponentViewBase, IComponentView
	{
		public UIButton button;

		public void Setup()
		{
			if (button == null)
			{
				button = GetComponent<UIButton>();
			}
		}
	}
}
