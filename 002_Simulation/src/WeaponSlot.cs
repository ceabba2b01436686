/*
 * Tracks one weapon slot's item, ammo and crosshair, plus the entities whose thrusters follow the
 * slot's enabled flag.
 */
using Simulation.Hardware.Weapons;

internal sealed class WeaponSlot
{
	public bool IsEquipped;

	public string DisplayName;

	public int MaxAmmo;

	public int SlotIndex;

	public ItemDescriptor Item;

	public int ModIndex;

	public int CurrentAmmo;

	public CrosshairType Crosshair;

	/// <summary>
	/// Starts false, so entities added before any SetEnabled call are left untouched.
	/// </summary>
	private bool isEnabled;

    public Svelto.DataStructures.FasterList<ComponentNode3> Entities = new Svelto.DataStructures.FasterList<ComponentNode3>();

	public WeaponSlot(int a, ItemDescriptor b, CrosshairType c)
	{
		this.SlotIndex = a;
		this.SetItem(b);
		this.Crosshair = c;
	}
	public WeaponSlot(ItemDescriptor a)
	{
		this.SetItem(a);
	}
	public void AddEntity(ComponentNode3 a)
	{
		this.Entities.Add(a);
		// Entities added while the slot is enabled are switched on at once; those added while it
		// is disabled are not switched off.
		if (this.isEnabled)
		{
			a.thrusters.SetSlotEnabled(true);
		}
	}
	public void SetEnabled(bool a)
	{
		this.isEnabled = a;
		for (int i = this.Entities.Count - 1; i >= 0; i--)
		{
			ComponentNode3 entity = this.Entities[i];
			entity.thrusters.SetSlotEnabled(a);
		}
	}
	/// <summary>
	/// ModIndex comes from EntityGroupMapper.GetGroupId, and CurrentAmmo is filled through the out
	/// parameter of EntityGroupMapper.mof. The single-argument constructor leaves SlotIndex at 0.
	/// </summary>
	private void SetItem(ItemDescriptor a)
	{
		this.Item = a;
		this.ModIndex = EntityGroupMapper.GetGroupId(this.Item);
		EntityGroupMapper.mof(this.ModIndex, out this.CurrentAmmo);
	}
}
