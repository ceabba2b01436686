/*
 * Mutable holder of movement-related state and settings as public fields, with no behaviour of its
 * own.
 */
using Svelto.DataStructures;

internal sealed class MachineMovementContext
{
    public MachineMovementContext()
    {
    }

    public ControlSettings controlSettings;
    public uint startTick;
    public uint lastTick;
    public bool isActive;
    public MachineModel machineModel;
    public FasterList<MovementCategory> movementCategories;
    public WeaponOrderWithOverflow movementSettings;
}
