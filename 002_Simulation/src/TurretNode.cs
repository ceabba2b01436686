internal sealed class TurretNode : ComponentNode5
{
    public HitEventSource hitComponent;
    public AudioView ownerComponent;
    public PrefabSource aimData;
    public TurretHitDispatchers hitDispatchers;
    public TurretHitTimer timerComponent;
}
