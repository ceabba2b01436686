using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class GenericButtonComponentView : MonoBehaviour, IComponentView
	{
		public UIButton button;

		public void Setup()
		{
			if (button == null)
			{
				button = GetComponent<UIButton>();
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
	}
}
