/*
 * Plain data holder for a machine's name, model, movement categories, checksum, payload, slot,
 * weapon layout and control settings.
 */
using ExitGames.Client.Photon;
using Svelto.Command;
using Svelto.DataStructures;
using Svelto.ECS;

internal sealed class MachineConfig
{
	public string MachineName;

	public MachineModel Model;

	public FasterList<MovementCategory> MovementCategories;

	public uint Checksum;

	public byte[] Payload;

	public UniqueSlotIdentifier SlotIdentifier;

	public WeaponOrderWithOverflow Layout;

	/// <summary>
	/// The only field allocated up front; the others keep their default values until assigned.
	/// </summary>
	public ControlSettings Controls = new ControlSettings();
}
