namespace Simulation.Hardware.Weapons.RocketLauncher
{
    class RocketLauncherProjectileMonoBehaviour : BaseProjectileMonoBehaviour
    {
        TurretNode _launcher;
        GameEventData _lockData;

        public void SetProjectileParamaters(TurretNode node, GameEventData eventData)
        {
            _launcher = node;
            _lockData = eventData;
        }
    }
}
