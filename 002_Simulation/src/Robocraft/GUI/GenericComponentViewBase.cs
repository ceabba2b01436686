using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal abstract class GenericComponentViewBase : MonoBehaviour, IChainListener
	{
		internal ScreenComponentBase Component;

		// A component takes the messages that name it, as their target or as the name they are about (Show, then SetData, name the error label each way), and the clicks on its rows.
		public void Listen(object message)
		{
			GenericComponentMessage componentMessage = message as GenericComponentMessage;
			if (Component != null && componentMessage != null && (componentMessage.Target == Component.GetName() || componentMessage.Originator == Component.GetName() || componentMessage.Message == MessageType.ButtonWithinListClicked))
			{
				Component.HandleMessage(componentMessage);
			}
		}

		public void BubbleMessageUp(GenericComponentMessage message)
		{
			new BubbleSignal<IChainRoot>(base.transform).Dispatch(message);
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public void AnchorThisElementUnder(IAnchorUISource fillWithParent)
		{
			AnchorThisElementUnder(fillWithParent.GetAnchorSource());
		}

		public void AnchorThisElementUnder(UIRect fillWithParent)
		{
			base.transform.parent = fillWithParent.transform;
			base.transform.localPosition = Vector3.zero;
			base.transform.localScale = Vector3.one;
			UIRect rect = GetComponent<UIRect>();
			if (rect != null)
			{
				rect.leftAnchor.target = fillWithParent.transform;
				rect.rightAnchor.target = fillWithParent.transform;
				rect.bottomAnchor.target = fillWithParent.transform;
				rect.topAnchor.target = fillWithParent.transform;
			}
		}

		public void ReparentOnly(Transform newParent)
		{
			Vector3 localPosition = base.transform.localPosition;
			Vector3 localScale = base.transform.localScale;
			base.transform.parent = newParent;
			base.transform.localPosition = localPosition;
			base.transform.localScale = localScale;
		}
	}
}
