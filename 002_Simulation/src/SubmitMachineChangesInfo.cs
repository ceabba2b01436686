internal sealed class SubmitMachineChangesInfo
{
	public readonly MachineModel machineModel;

	public readonly WeaponOrderWithOverflow weaponOrder;

	public SubmitMachineChangesInfo(MachineModel machineModel, WeaponOrderWithOverflow weaponOrder)
	{
		this.machineModel = machineModel;
		this.weaponOrder = weaponOrder;
	}
}
