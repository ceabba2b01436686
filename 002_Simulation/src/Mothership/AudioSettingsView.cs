using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	internal sealed class AudioSettingsView : MonoBehaviour, IInjectionListener
	{
		public UISlider masterSlider;
		public UISlider musicSlider;
		public UISlider effectsSlider;

		[Inject]
		internal AudioVolumeSettings volumeSettings { private get; set; }

		[Inject]
		internal FloatEventBroadcaster volumeBroadcaster { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			volumeBroadcaster.AddHandler(ShowVolumes);
		}

		private void ShowVolumes(float master, float music)
		{
			masterSlider.Set(master, false);
			musicSlider.Set(music, false);
			effectsSlider.Set(volumeSettings.GetEffectsVolume(), false);
		}

		public void OnMasterVolumeChanged()
		{
			volumeSettings.SetMasterVolume(masterSlider.value);
		}

		public void OnMusicVolumeChanged()
		{
			volumeSettings.SetMusicVolume(musicSlider.value);
		}

		public void OnEffectsVolumeChanged()
		{
			volumeSettings.SetEffectsVolume(effectsSlider.value);
		}
	}
}
