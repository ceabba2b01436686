namespace Simulation.Hardware.Weapons.IonDistorter
{
    class IonDistorterProjectileMonoBehaviour : BaseProjectileMonoBehaviour
    {
        DroneNode _launcher;

        public void SetProjectileParameters(DroneNode node)
        {
            _launcher = node;
        }
    }
}
