using Svelto.ECS;

internal sealed class WeaponNode5 : NodeWithID
{
    public IRigidbodyHolder _visual;
    public IRotationSpeedComponent _rotationSpeedData;
    public IWeaponRaycastComponent _weaponRaycast;
    public AudioComponent4 _weaponStats;
    public TurretAimState _rotationAvoidingState;
    public TurretTransforms _rotationTransforms;
    public ITurretOwnerComponent _ownerInfo;
    public IAimingControlComponent _controlSettings;
    public IHasTargetComponent _target;
    public InputComponent _weaponState;
    public IMountModeComponent _mountMode;
    public TurretLimits _rotationConstraint;
    public HealthComponent _transform;
}
