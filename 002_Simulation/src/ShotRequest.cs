/*
 * Data holder for one shot. The constructor stores each argument in a field whose name differs
 * from the parameter: costResources goes to damage, factionID to range, isPlayer to isCritical and
 * weaponMapping to owner.
 */
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class ShotRequest
{
	public ShotRequest(int costResources, int factionID, bool isPlayer, Simulation.Hardware.Weapons.TargetType targetType, MachineState weaponMapping, WeaponTuning prefabData)
	{
		this.damage = costResources;
		this.range = factionID;
		this.isCritical = isPlayer;
		this.target = targetType;
		this.owner = weaponMapping;
		this.tuning = prefabData;
	}

	public int damage;

	public int range;

	public MachineState owner;

	public Simulation.Hardware.Weapons.TargetType target;

	public bool isCritical;

	public WeaponTuning tuning;
}
