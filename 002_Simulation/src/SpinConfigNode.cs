/*
 * ECS node that groups a weapon's stats data, its spin stats and its ChunkState.
 */
using Svelto.ECS;

sealed class SpinConfigNode : NodeWithID
{
    public WeaponStatsData2 weaponData;
    public Simulation.Hardware.Weapons.IWeaponSpinStatsComponent weaponStats;
    public ChunkState Weapon;
}
