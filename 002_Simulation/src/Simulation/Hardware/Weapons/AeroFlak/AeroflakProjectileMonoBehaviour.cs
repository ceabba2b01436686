namespace Simulation.Hardware.Weapons.AeroFlak
{
    class AeroflakProjectileMonoBehaviour : BaseProjectileMonoBehaviour
    {
        PlayerNode3 _launcher;

        public void SetProjectileParamaters(PlayerNode3 node)
        {
            _launcher = node;
        }
    }
}
