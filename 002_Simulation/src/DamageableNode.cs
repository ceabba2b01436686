/*
 * Groups the components of a damageable entity so engines can read its position, health, view,
 * damage effect, hit reception, ownership and stats, plus four EMP module components, through one
 * node.
 */
using Simulation;
using Svelto.ECS;

internal sealed class DamageableNode : NodeWithID
{
    public ChunkState position;

    public ActivationEvent health;

    public ViewState viewState;

    public DamageEffectComponent damageEffect;

    public HitReceiverComponent hitReceiver;

    public OwnerComponent owner;

    public StatsState stats;

    public IEmpModuleRangeComponent LocatorEngineData;

    public IEmpModuleRadiusComponent SpawnData;

    public IEmpModuleStunDurationComponent HasLocatorSpecificData;

    public IEmpModuleStrengthComponent TimingData;
}
