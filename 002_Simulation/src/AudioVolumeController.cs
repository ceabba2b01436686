/*
 * Connects stored volume settings to two audio groups. Bind supplies the groups. Framework
 * initialization registers SetVolumes as a listener, then either applies the saved master and
 * music volumes or seeds the settings from the groups' current volumes; both paths then broadcast
 * the two group volumes. Unbind saves the volumes when settings were injected.
 */
using Fabric;
using Svelto.Context;
using Svelto.IoC;


internal sealed class AudioVolumeController : IWaitForFrameworkInitialization, IFrameworkDestructionHook
{
	private GroupComponent normalAudioGroup;
	private GroupComponent sfxAudioGroup;

	[Inject]
	internal AudioVolumeSettings AudioSettings { private get; set; }
	[Inject]
	internal FloatEventBroadcaster VolumeRepository { private get; set; }

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		RetrieveAudioSettingsData();
	}

	public void Bind(GroupComponent normalGC, GroupComponent sfxGC, GroupComponent voiceGC)
	{
		normalAudioGroup = normalGC;
		sfxAudioGroup = sfxGC;
	}

	public void Unbind()
	{
		if(AudioSettings != null)
		{
			AudioSettings.SaveVolumes();
		}
	}

	public void SetVolumes(float normalAudioVolume, float sFXVolume, float voiceVolume)
	{
		normalAudioGroup.Volume = normalAudioVolume;
		sfxAudioGroup.Volume = sFXVolume;
	}

	void RetrieveAudioSettingsData()
	{
		AudioSettings.AddVolumeListener(SetVolumes);

		// Both branches read the groups, so Bind must run before framework initialization.
		if (AudioSettings.HasSavedValues())
		{
			normalAudioGroup.Volume = AudioSettings.GetMasterVolume();
			sfxAudioGroup.Volume = AudioSettings.GetMusicVolume();
			VolumeRepository.Broadcast(normalAudioGroup.Volume, sfxAudioGroup.Volume);
		}
		else
		{
			AudioSettings.SetVolumes(normalAudioGroup.Volume, sfxAudioGroup.Volume, AudioSettings.GetEffectsVolume());
			VolumeRepository.Broadcast(normalAudioGroup.Volume, sfxAudioGroup.Volume);
		}
	}
}
