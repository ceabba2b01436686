using Svelto.IoC;
using UnityEngine;

namespace Mothership.GUI
{
	internal sealed class HUDCPUPowerGauge : MonoBehaviour, IInjectionListener
	{
		public UILabel CurrentCpuLabel;

		public UISprite CurrentCpuSlider;

		public UISprite CpuAfterPlacementSlider;

		public Color validColor = Color.white;

		public Color invalidColor = Color.red;

		public float tweenDuration = 0.5f;

		[Inject]
		internal CpuPowerGaugeController gaugeController { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			gaugeController.SetGauge(this);
		}

		internal float CurrentCpuSliderValue
		{
			get { return CurrentCpuSlider.fillAmount; }
			set { CurrentCpuSlider.fillAmount = value; }
		}

		internal float CpuAfterPlacementSliderValue
		{
			get { return CpuAfterPlacementSlider.fillAmount; }
			set { CpuAfterPlacementSlider.fillAmount = value; }
		}

		internal void SetCurrentCpuLabel(string text)
		{
			CurrentCpuLabel.text = text;
		}

		internal void SetCurrentCpuSliderInvalidState(bool invalid)
		{
			CurrentCpuSlider.color = (!invalid) ? validColor : invalidColor;
		}

		internal void SetCpuAfterPlacementSliderInvalidState(bool invalid)
		{
			CpuAfterPlacementSlider.color = (!invalid) ? validColor : invalidColor;
		}
	}
}
