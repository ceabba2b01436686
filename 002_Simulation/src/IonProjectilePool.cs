using Simulation.Hardware.Weapons.IonDistorter;

internal sealed class IonProjectilePool : ObjectPool<IonDistorterProjectileMonoBehaviour>
{
}
