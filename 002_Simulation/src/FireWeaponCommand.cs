/*
 * Command run with a VisibilityChangeData payload. It resets aim and ignore-marking for the
 * machine the payload names, and reactivates that machine's state unless it is a player target. It
 * then notifies observers with the machine ID. Services arrive through property injection and the
 * payload arrives through Inject, which must be called before Execute.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using Simulation.Hardware.Weapons.Nano;
using Svelto.IoC;
using UnityEngine;

internal sealed class FireWeaponCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
	[Inject]
	internal TargetingService TargetService
	{
		private get
		{
			return _targetService;
		}
		set
		{
			_targetService = value;
		}
	}

	[Inject]
	internal TargetRegistry WeaponRegistry
	{
		private get
		{
			return _weaponRegistry;
		}
		set
		{
			_weaponRegistry = value;
		}
	}

	[Inject]
	internal AimController AimService
	{
		private get
		{
			return _aimService;
		}
		set
		{
			_aimService = value;
		}
	}

	[Inject]
	internal GameEventRelay WeaponStateService
	{
		private get
		{
			return _weaponStateService;
		}
		set
		{
			_weaponStateService = value;
		}
	}

	[Inject]
	internal RadarDetectionTracker FireEffectService
	{
		private get
		{
			return _fireEffectService;
		}
		set
		{
			_fireEffectService = value;
		}
	}

	[Inject]
	internal IntObservable2 EventDispatcher
	{
		private get
		{
			return _eventDispatcher;
		}
		set
		{
			_eventDispatcher = value;
		}
	}

	public FireWeaponCommand()
	{
	}

	/// <summary>
	/// The cast uses as, so a payload of any other type leaves _dependency null. Returning this
	/// lets the caller chain Execute on the result.
	/// </summary>
	Svelto.Command.ICommand Svelto.Command.IInjectableCommand<object>.Inject(object dependency)
	{
		_dependency = dependency as VisibilityChangeData;
		return this;
	}

	void Svelto.Command.ICommand.Execute()
	{
		int machineId = _dependency.MachineId;
		AimService.ClearAim(machineId);
		FireEffectService.UnmarkIgnored(machineId);
		// The dispatch below runs for every machine, including player targets that skip this step.
		if (!TargetService.IsTargetType(TargetType.Player, machineId))
		{
			WeaponStateService.SetActiveState(machineId, true);
		}
		EventDispatcher.Dispatch(ref machineId);
	}

	private VisibilityChangeData _dependency;
	private TargetingService _targetService;
	private TargetRegistry _weaponRegistry;
	private AimController _aimService;
	private GameEventRelay _weaponStateService;
	private RadarDetectionTracker _fireEffectService;
	private IntObservable2 _eventDispatcher;
}
