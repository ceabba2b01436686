using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class VortexNode : NodeWithID
{
    public IWeaponSpinTransformComponent barrelComponent;
    public IWeaponSpinVortexEffectComponent vortexComponent;
    public IWeaponHeatEffectComponent heatComponent;
}
