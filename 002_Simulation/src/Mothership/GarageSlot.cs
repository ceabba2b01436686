using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	internal sealed class GarageSlot : MonoBehaviour
	{
		public UIButtonBroadcasterInt buttonBroadcaster;

		public UIToggleButtonBroadcaster toggleButtonBroadcaster;

		public UIInput robotNameInput;

		public UILabel robotNameLabel;

		public GameObject selectedHighlight;

		public GameObject lockedOverlay;

		public UITexture thumbnailTexture;

		public void ShowThumbnail(Texture2D thumbnail)
		{
			thumbnailTexture.mainTexture = thumbnail;
			thumbnailTexture.gameObject.SetActive(true);
		}

		public void OnNameSubmitted()
		{
			new SignalChain(buttonBroadcaster.listener).Send(robotNameInput.value);
		}

		public void SetData(ItemSlotData slotData, bool active, int index)
		{
			buttonBroadcaster.sendValue = (int)slotData.id;
			if (robotNameLabel != null)
			{
				robotNameLabel.text = slotData.displayName;
			}
			if (robotNameInput != null)
			{
				robotNameInput.value = slotData.displayName;
				robotNameInput.gameObject.SetActive(active);
			}
			if (selectedHighlight != null)
			{
				selectedHighlight.SetActive(active);
			}
			if (lockedOverlay != null)
			{
				lockedOverlay.SetActive(slotData.isLocked);
			}
		}
	}
}
