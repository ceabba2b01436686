using Svelto.ECS;

sealed class SpinConfigNode : NodeWithID
{
    public WeaponStatsData2 weaponData;
    public Simulation.Hardware.Weapons.IWeaponSpinStatsComponent weaponStats;
    public ChunkState Weapon;

    public WeaponStatsData2 spinComponent { get { return weaponData; } }
    public WeaponStatsData2 SpinState { get { return weaponData; } }
    public Simulation.Hardware.Weapons.IWeaponSpinStatsComponent SpinStats { get { return weaponStats; } }
    public WeaponStatsData2 engineData { get { return weaponData; } }
    public Simulation.Hardware.Weapons.IWeaponSpinStatsComponent entityDescriptor { get { return weaponStats; } }
}
