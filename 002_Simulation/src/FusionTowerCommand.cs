/*
 * Handles a shot for the FusionTower target type. Inject stores the message, and Execute acts only
 * when the shooter id has a Player link in TargetLinkIndex. It then starts a timed release,
 * registers the hits with their timestamp, and fires the weapon effect at the first hit.
 */
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class FusionTowerCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private ShotMessage shot;

	private CubeCountService placementService;

	private WeaponFireHandler effectService;

	private TimedEffectTicker stateService;

	private TargetLinkIndex targetLinks;

	[Inject]
	public CubeCountService PlacementService
	{
		private get
		{
			return placementService;
		}
		set
		{
			placementService = value;
		}
	}

	[Inject]
	public WeaponFireHandler EffectService
	{
		private get
		{
			return effectService;
		}
		set
		{
			effectService = value;
		}
	}

	[Inject]
	public TimedEffectTicker StateService
	{
		private get
		{
			return stateService;
		}
		set
		{
			stateService = value;
		}
	}

	[Inject]
	public TargetLinkIndex TargetLinks
	{
		private get
		{
			return targetLinks;
		}
		set
		{
			targetLinks = value;
		}
	}

	public ICommand Inject(object value)
	{
		// Any argument that is not a ShotMessage leaves shot null, and Execute then throws.
		shot = value as ShotMessage;
		return this;
	}

	public void Execute()
	{
		if (!TargetLinks.HasLink(TargetType.Player, shot.shooterId))
		{
			return;
		}
		StateService.ReleaseStart(shot, TargetType.FusionTower);
		PlacementService.RegisterHits(shot.hitList, shot.shooterId, shot.GetTimestamp(), TargetType.FusionTower);
		// hitList[0] requires the shot to carry at least one hit.
		EffectService.FireWeapon(TargetType.FusionTower, shot.hitList[0], false, shot.weaponItem, shot.shooterId, shot.origin, shot.direction, 0);
	}
}
