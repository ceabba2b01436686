/// <summary>
/// Plays an audio event when a machine-removed notification names a machine that TargetingService
/// reports as allied to the player, but only while the game outcome is not yet set. Subclasses
/// choose the event by overriding GetAudioEventIndex.
/// </summary>
internal class HitSoundPlayer : IInjectionListener
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.EventBus.AddStepCompletedListener(new global::System.Action<MachineRemovedData>(this.OnMachineRemoved));
	}

	[global::Svelto.IoC.Inject]
	internal global::TutorialEventHub EventBus
	{
		private get
		{
			return this.eventBus;
		}
		set
		{
			this.eventBus = value;
		}
	}

	[global::Svelto.IoC.Inject]
	public global::GameOutcome GameState
	{
		private get
		{
			return this.gameState;
		}
		set
		{
			this.gameState = value;
		}
	}

	[global::Svelto.IoC.Inject]
	public global::TargetingService Teams
	{
		private get
		{
			return this.teams;
		}
		set
		{
			this.teams = value;
		}
	}

	[global::Svelto.IoC.Inject]
	public global::CommandBuilder Audio
	{
		private get
		{
			return this.audio;
		}
		set
		{
			this.audio = value;
		}
	}

	/// <summary>
	/// This is an index into AudioFabricEvent.StringEvents. Overriding it changes the sound without
	/// touching the handler.
	/// </summary>
	protected virtual int GetAudioEventIndex()
	{
		return 57;
	}

	private void OnMachineRemoved(MachineRemovedData data)
	{
		// Once GameState.IsSet() returns true, removals are ignored and no sound plays.
		if (!this.GameState.IsSet())
		{
			bool flag = this.Teams.IsAlly(global::Simulation.Hardware.Weapons.TargetType.Player, data.MachineId);
			if (flag)
			{
				// A fresh PlayAudioCommand is built and run for each allied removal.
				this.Audio.Build<PlayAudioCommand>().Inject(AudioFabricEvent.StringEvents[this.GetAudioEventIndex()]).Execute();
			}
		}
	}

	private global::TutorialEventHub eventBus;

	private global::GameOutcome gameState;

	private global::TargetingService teams;

	private global::CommandBuilder audio;
}
