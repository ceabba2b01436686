using Svelto.ECS;

internal sealed class cos : NodeWithID
{
    public atm adrs;
    public IAudioGameObjectComponent adrp;
    public HealthComponent3 adrt;
    public StunStateComponent adrq;
    public AudioComponent3 adrr;
}
