/// <summary>
/// Pool of NanoProjectileMonoBehaviour objects that adds nothing to the generic ObjectPool
/// behaviour.
/// </summary>
internal sealed class NanoProjectilePool : ObjectPool<Simulation.Hardware.Weapons.Nano.NanoProjectileMonoBehaviour>
{
}
