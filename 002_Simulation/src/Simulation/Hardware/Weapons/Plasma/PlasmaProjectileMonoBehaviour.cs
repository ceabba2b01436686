namespace Simulation.Hardware.Weapons.Plasma
{
    class PlasmaProjectileMonoBehaviour : BaseProjectileMonoBehaviour
    {
        ConfigHolder _launcher;

        public void SetProjectileParamaters(ConfigHolder node)
        {
            _launcher = node;
        }
    }
}
