using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class GenericPopUpListComponentView : MonoBehaviour, IComponentView
	{
		public UIPopupList popupList;

		public void Setup()
		{
			if (popupList == null)
			{
				popupList = GetComponentInChildren<UIPopupList>();
			}
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public void ReparentOnly(Transform newParent)
		{
			Vector3 localPosition = base.transform.localPosition;
			Vector3 localScale = base.transform.localScale;
			base.transform.parent = newParent;
			base.transform.localPosition = localPosition;
			base.transform.localScale = localScale;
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
