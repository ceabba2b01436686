using Svelto.ECS;

internal sealed class StatsNode : NodeWithID
{
    public IActivationDispatcher activationComponent;
    public IWeaponOwnerComponent ownerComponent;
    public HealthComponent transformComponent;
    public AudioComponent4 rangeComponent;
    public IMuzzleComponent muzzleComponent;
    public IAimDataComponent aimComponent;
}
