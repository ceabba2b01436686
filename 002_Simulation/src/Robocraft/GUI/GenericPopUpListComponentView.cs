using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class GenericPopUpListComponentView : GenericComponentViewBase, IComponentView
	{
		public UIPopupList popupList;

		public void Setup()
		{
			if (popupList == null)
			{
				popupList = GetComponentInChildren<UIPopupList>();
			}
		}

		public void SetCurrentSelection(string selection)
		{
			popupList.value = selection;
		}

		public void BubbleMessageUp(GenericComponentMessage message)
		{
			new BubbleSignal<IChainRoot>(base.transform).Dispatch(message);
		}
	}
}
