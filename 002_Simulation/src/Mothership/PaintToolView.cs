using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	internal sealed class PaintToolView : MonoBehaviour, IInjectionListener
	{
		public UISprite[] colorSwatches = new UISprite[0];

		public GameObject selectionMarker;

		public GameObject[] premiumLocks = new GameObject[0];

		public UISprite currentColorSprite;

		private ColorPalette _palette;

		[Inject]
		internal PaintToolController paintToolController { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			paintToolController.SetPaintToolView(this);
		}

		public void SetActive(bool active)
		{
			base.gameObject.SetActive(active);
		}

		public bool IsActive()
		{
			return base.gameObject.activeSelf;
		}

		public void SetCurrentPalette(ColorPalette palette)
		{
			_palette = palette;
			CubeColorUpdater.palette = palette;
			for (int i = 0; i < colorSwatches.Length && i < palette.GetCount(); i++)
			{
				colorSwatches[i].color = palette[i].GetPrimaryColor();
			}
		}

		public void SetCurrentColor(int colorIndex)
		{
			if (colorIndex < colorSwatches.Length && selectionMarker != null)
			{
				selectionMarker.transform.position = colorSwatches[colorIndex].transform.position;
			}
			if (_palette != null && colorIndex < _palette.GetCount() && currentColorSprite != null)
			{
				currentColorSprite.color = _palette[colorIndex].GetPrimaryColor();
			}
		}

		public void SetPremiumLocked(bool isPremium)
		{
			for (int i = 0; i < premiumLocks.Length; i++)
			{
				premiumLocks[i].SetActive(!isPremium);
			}
		}
	}
}
