/*
 * Connects three Fabric group components, for master, music and effects, to the saved audio volume
 * settings. Bind must supply the groups before framework initialization, because loadVolumes reads
 * and writes their Volume. On initialization it subscribes SetVolumes to later changes. It then
 * either applies the saved volumes or stores the groups' current volumes as the initial settings,
 * and in both cases broadcasts the master and music values. Unbind saves the settings if they were
 * injected.
 */
using Fabric;

using Svelto.Context;
using Svelto.IoC;

internal sealed class VolumeController : IWaitForFrameworkInitialization, IFrameworkDestructionHook
{
	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		this.loadVolumes();
	}

	[Inject]
	internal AudioVolumeSettings VolumeSettingsSource { private get; set; }

	[Inject]
	internal FloatEventBroadcaster VolumeSettings { private get; set; }

	public void Bind(GroupComponent a, GroupComponent b, GroupComponent c)
	{
		this.master = a;
		this.music = b;
		this.effects = c;
	}

	private void loadVolumes()
	{
		this.VolumeSettingsSource.AddVolumeListener(new System.Action<float, float, float>(this.SetVolumes));
		bool audioOptionsInitialized = this.VolumeSettingsSource.HasSavedValues();
		if (audioOptionsInitialized)
		{
			this.master.Volume = this.VolumeSettingsSource.GetMasterVolume();
			this.music.Volume = this.VolumeSettingsSource.GetMusicVolume();
			this.effects.Volume = this.VolumeSettingsSource.GetEffectsVolume();
			// Only master and music volumes are broadcast; the effects volume is not included.
			this.VolumeSettings.Broadcast(this.master.Volume, this.music.Volume);
		}
		else
		{
			// With no saved values, the groups' own volumes become the stored settings.
			this.VolumeSettingsSource.SetVolumes(this.master.Volume, this.music.Volume, this.effects.Volume);
			this.VolumeSettings.Broadcast(this.master.Volume, this.music.Volume);
		}
	}

	public void Unbind()
	{
		if (this.VolumeSettingsSource != null)
		{
			this.VolumeSettingsSource.SaveVolumes();
		}
	}

	public void SetVolumes(float a, float b, float c)
	{
		this.master.Volume = a;
		this.music.Volume = b;
		this.effects.Volume = c;
	}

	private GroupComponent master;

	private GroupComponent music;

	private GroupComponent effects;
}
