/*
 * Command that takes a VisibilityChangeData and acts on its machine id. It calls Reloader.fhl and
 * marks the id ignored in the RadarDetectionTracker. It also sets the id inactive in the
 * GameEventRelay unless it is an allied Player, then dispatches the id through the IntObservable3.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class WeaponFiredCommand: ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	private VisibilityChangeData data;

	private TargetingService player;

	private TargetRegistry ammo;

	private dw reloader;

	private RadarDetectionTracker muzzle;

	private GameEventRelay recoil;

	private IntObservable3 dispatcher;

	public WeaponFiredCommand()
	{
	}

	/// <summary>
	/// Implemented explicitly, so Inject and Execute are reachable only through ICommand or
	/// IInjectableCommand references.
	/// </summary>
	ICommand IInjectableCommand<object>.Inject(object dependency)
	{
		this.data = dependency as VisibilityChangeData;
		return this;
	}

	void ICommand.Execute()
	{
		// Copied to a local because Dispatch takes it by ref. Whatever the observable does to it
		// leaves the data object unchanged.
		int machineId = this.data.MachineId;
		this.Reloader.fhl(machineId);
		this.Muzzle.MarkIgnored(machineId);
		// Only non-allies are set inactive. Allies keep their current state in the relay.
		if (!this.Player.IsAlly(Simulation.Hardware.Weapons.TargetType.Player, machineId))
		{
			this.Recoil.SetActiveState(machineId, false);
		}
		this.Dispatcher.Dispatch(ref machineId);
	}

	[Inject]
	internal TargetingService Player
	{
		private get
		{
			return this.player;
		}
		set
		{
			this.player = value;
		}
	}

	[Inject]
	internal TargetRegistry Ammo
	{
		private get
		{
			return this.ammo;
		}
		set
		{
			this.ammo = value;
		}
	}

	[Inject]
	internal dw Reloader
	{
		private get
		{
			return this.reloader;
		}
		set
		{
			this.reloader = value;
		}
	}

	[Inject]
	internal RadarDetectionTracker Muzzle
	{
		private get
		{
			return this.muzzle;
		}
		set
		{
			this.muzzle = value;
		}
	}

	[Inject]
	internal GameEventRelay Recoil
	{
		private get
		{
			return this.recoil;
		}
		set
		{
			this.recoil = value;
		}
	}

	[Inject]
	internal IntObservable3 Dispatcher
	{
		private get
		{
			return this.dispatcher;
		}
		set
		{
			this.dispatcher = value;
		}
	}
}
