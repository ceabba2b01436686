/*
 * Stores a rocket launcher's inspector-set impact prefabs, audio event names, lock limits and
 * recoil, plus runtime stats that other systems write and read back. Each consumer reaches its own
 * slice through explicit interface implementations. Several interfaces share method names such as
 * GetFirstObject and GetName, yet each returns a different field. Awake builds the eleven
 * dispatchers, each given this component, and the ActorStats, IHealthSource and Crew getters hand
 * them out. Runtime values stay zero, false or null until something calls their setters.
 */
using Fabric;
using Svelto.ECS.Legacy;
using UnityEngine;
using Svelto.Common.Internal;

namespace Simulation.Hardware.Weapons.RocketLauncher
{
    sealed class RocketLauncherMonoBehaviour : MonoBehaviour, AudioComponent4, Crew, 
                                      ProjectileVelocity, AnimationComponent2, 
                                      AudioComponent2, InventoryComponent2, 
                                      INamedObject, StatsComponent2, 
                                      InputComponent2, IRecoilSource, 
                                      IHealthSource, ActorStats, 
                                      INamedEntity, ILabelProvider, 
                                      ProjectileStats, ILockSettings
    {
        /// <summary>
        /// Unity runs Awake before Start, so code that reads the dispatchers in Start gets them
        /// built; any getter called before Awake returns null.
        /// </summary>
        void Awake()
        {
            _fireTimingsLoaded = new Dispatcher<ActorStats, ItemDescriptor>(this);

            // PowerChanged returns the first of these two dispatchers and PowerStateChanged
            // returns the second, so their order matters to callers.
            _shotIsReadyToFire = new Dispatcher<IHealthSource, int>(this);
            _shotIsGoingToBeFired = new Dispatcher<IHealthSource, int>(this);
            _healthChanged = new Dispatcher<IHealthSource, int>(this);
            _targetSelected = new Dispatcher<IHealthSource, int>(this);
            _notifiySpinningClients = new Dispatcher<IHealthSource, int>(this);
            _healthEvents = new Dispatcher<IHealthSource, int>(this);
            _damageObserver = new Dispatcher<IHealthSource, int>(this);
            _movementState = new Dispatcher<IHealthSource, int>(this);
            _fireEvent = new Dispatcher<IHealthSource, int>(this);
            _n8a513c5f9e561c36c6f6d9f5 = new Dispatcher<IHealthSource, int>(this);

            // There is one dispatcher per hit category, and the Crew getter of the matching name
            // returns it, so events for different categories never share a dispatcher.
            _hitEnemy = new Dispatcher<Crew, HitInfo>(this);

            _hitAlly = new Dispatcher<Crew, HitInfo>(this);

            _hitEnemySplash = new Dispatcher<Crew, HitInfo>(this);

            _hitShield = new Dispatcher<Crew, HitInfo>(this);

            _hitSelf = new Dispatcher<Crew, HitInfo>(this);

            _hitEnvironment = new Dispatcher<Crew, HitInfo>(this);

            _hitProtonium = new Dispatcher<Crew, HitInfo>(this);

            _hitFusionShield = new Dispatcher<Crew, HitInfo>(this);

            _hitSecondaryImpact = new Dispatcher<Crew, HitInfo>(this);
            _cubeDestroyed = new Dispatcher<Crew, HitInfo>(this);
            _miss = new Dispatcher<Crew, HitInfo>(this);
            _nbb50baa55847446fee849c12 = new Dispatcher<Crew, HitInfo>(this);
            _playerHit = new Dispatcher<Crew, HitInfo>(this);
            _cubeHit = new Dispatcher<Crew, HitInfo>(this);
            _machineHit = new Dispatcher<Crew, HitInfo>(this);
        }

        /// <summary>
        /// Each plain prefab is handed out next to its _E variant by the same interface, for
        /// example GetFirstObject and GetSecondObject on AnimationComponent2.
        /// </summary>
        public GameObject impactSelfPrefab;
        public GameObject impactSuccessfulPrefab;
        public GameObject impactSuccessfulPrefab_E;
        public GameObject impactShieldPrefab;
        public GameObject impactShieldPrefab_E;
        public GameObject impactEnvironmentPrefab;
        public GameObject impactProtoniumPrefab;
        public GameObject impactProtoniumPrefab_E;
        public GameObject impactFusionShieldPrefab;
        public GameObject impactFusionShieldPrefab_E;

        #region AudioFields
        /// <summary>
        /// These strings also serve other interfaces: firingAudio is returned as the INamedEntity
        /// display name and noFireAudio as the ILabelProvider label.
        /// </summary>
        public string firingAudio;
        public string noFireAudio;
        public string hitAudioEvent;
        public string enemyHasHitPlayerAudioEvent;
        public string enemyHasHitOtherAudioEvent;
        public string impactShieldAudioEvent;
        public string impactShieldAudioEventHitMe;
        public string impactSelfAudioEvent;
        public string impactEnvironmentAudioEvent;
        public string impactFusionAudioEvent;
        #endregion

        private float _fireRate;

        /// <summary>
        /// The array is stored by reference, so any later change the caller makes to it shows
        /// through GetFireTimings.
        /// </summary>
        private float[] _timings;
        private float _maxRange;

        /// <summary>
        /// This value is read and written only through ProjectileStats.GetValue and SetValue.
        /// </summary>
        private float _cooldownTime;

        private float _projectileSpeed;

        private Dispatcher<ActorStats, ItemDescriptor> _fireTimingsLoaded;

        #region ActorStats
        float ActorStats.GetFireRate() { return _fireRate; }

        void ActorStats.SetFireRate(float value) { _fireRate = value; }

        float[] ActorStats.GetFireTimings() { return _timings; }

        void ActorStats.SetFireTimings(float[] value) { _timings = value; }

        Dispatcher<ActorStats, ItemDescriptor> ActorStats.GetFireTimingsLoaded() { return _fireTimingsLoaded; }
        #endregion

        /// <summary>
        /// This property only stores the value; nothing in this class reads it.
        /// </summary>
        float AudioComponent4.maxRange
        {
            get { return _maxRange; }
            set { _maxRange = value; }
        }

        #region ProjectileStats
        float ProjectileStats.GetCooldownTime() { return _cooldownTime; }

        void ProjectileStats.SetCooldownTime(float value) { _cooldownTime = value; }

        void ProjectileStats.SetProjectileSpeed(float value) { _projectileSpeed = value; }
        #endregion

        #region ProjectileVelocity
        /// <summary>
        /// These values are stored independently, so _magnitude is not derived from the three
        /// speeds; whatever was last set is returned.
        /// </summary>
        private float _forwardSpeed;
        private Vector3 _position;
        private float _magnitude;
        private float _verticalSpeed;
        private float _lateralSpeed;

        float ProjectileVelocity.GetForwardSpeed() { return _forwardSpeed; }

        void ProjectileVelocity.SetForwardSpeed(float value) { _forwardSpeed = value; }

        Vector3 ProjectileVelocity.GetPosition() { return _position; }

        void ProjectileVelocity.SetPosition(Vector3 value) { _position = value; }

        float ProjectileVelocity.GetAngularSpeed() { return _magnitude; }

        void ProjectileVelocity.SetAngularSpeed(float value) { _magnitude = value; }

        float ProjectileVelocity.GetVerticalSpeed() { return _verticalSpeed; }

        void ProjectileVelocity.SetVerticalSpeed(float value) { _verticalSpeed = value; }

        float ProjectileVelocity.GetLateralSpeed() { return _lateralSpeed; }

        void ProjectileVelocity.SetLateralSpeed(float value) { _lateralSpeed = value; }

        public float launchTurnSpeed;
        public float maxTurnAcceleration;
        public float splashRadius;

        float ProjectileVelocity.GetLaunchTurnSpeed() { return launchTurnSpeed; }

        float ProjectileVelocity.GetMaxTurnAcceleration() { return maxTurnAcceleration; }

        float ProjectileVelocity.GetSplashRadius() { return splashRadius; }
        #endregion

        string INamedEntity.GetDisplayName() { return firingAudio; }

        string ILabelProvider.GetLabel() { return noFireAudio; }

        #region ILockSettings
        /// <summary>
        /// All three stay 0 until set, so a lock range of 0 lasts until configuration writes it.
        /// </summary>
        private float _lockTime;

        private float _lockConeDot;

        private float _lockRange;

        float ILockSettings.GetLockTime() { return _lockTime; }

        void ILockSettings.SetLockTime(float value) { _lockTime = value; }

        float ILockSettings.GetLockConeDot() { return _lockConeDot; }

        void ILockSettings.SetLockConeDot(float value) { _lockConeDot = value; }

        float ILockSettings.GetLockRange() { return _lockRange; }

        void ILockSettings.SetLockRange(float value) { _lockRange = value; }

        /// <summary>
        /// Unlike the three values above, the lower limit and both flags come from inspector fields
        /// and have no setter here. For a dot-product limit, a value closer to 1 means a narrower
        /// cone.
        /// </summary>
        float ILockSettings.GetLockConeDotLowerLimit() { return lockConeDotLowerLimit; }

        bool ILockSettings.GetLooseLock() { return looseLock; }

        bool ILockSettings.GetNotifyTargetAboutLock() { return notifyTargetAboutLock; }
        #endregion

        Dispatcher<IHealthSource, int> _shotIsReadyToFire;
        Dispatcher<IHealthSource, int> _shotIsGoingToBeFired;
        Dispatcher<IHealthSource, int> _healthChanged;
        Dispatcher<IHealthSource, int> _targetSelected;
        Dispatcher<IHealthSource, int> _notifiySpinningClients;
        Dispatcher<IHealthSource, int> _healthEvents;
        Dispatcher<IHealthSource, int> _damageObserver;
        Dispatcher<IHealthSource, int> _movementState;
        Dispatcher<IHealthSource, int> _fireEvent;
        Dispatcher<IHealthSource, int> _n8a513c5f9e561c36c6f6d9f5;

        #region Crew
        private Dispatcher<Crew, HitInfo> _hitEnemy;

        Dispatcher<Crew, HitInfo> Crew.GetHitEnemy() { return _hitEnemy; }

        private Dispatcher<Crew, HitInfo> _hitAlly;

        Dispatcher<Crew, HitInfo> Crew.GetHitAlly() { return _hitAlly; }

        private Dispatcher<Crew, HitInfo> _hitEnemySplash;

        Dispatcher<Crew, HitInfo> Crew.GetHitEnemySplash() { return _hitEnemySplash; }

        private Dispatcher<Crew, HitInfo> _hitShield;

        Dispatcher<Crew, HitInfo> Crew.GetHitShield() { return _hitShield; }

        private Dispatcher<Crew, HitInfo> _hitSelf;

        Dispatcher<Crew, HitInfo> Crew.GetHitSelf() { return _hitSelf; }

        private Dispatcher<Crew, HitInfo> _hitEnvironment;

        Dispatcher<Crew, HitInfo> Crew.GetHitEnvironment() { return _hitEnvironment; }

        private Dispatcher<Crew, HitInfo> _hitProtonium;

        Dispatcher<Crew, HitInfo> Crew.GetHitProtonium() { return _hitProtonium; }

        private Dispatcher<Crew, HitInfo> _hitFusionShield;

        Dispatcher<Crew, HitInfo> Crew.GetHitFusionShield() { return _hitFusionShield; }

        private Dispatcher<Crew, HitInfo> _hitSecondaryImpact;
        private Dispatcher<Crew, HitInfo> _cubeDestroyed;
        private Dispatcher<Crew, HitInfo> _miss;
        private Dispatcher<Crew, HitInfo> _nbb50baa55847446fee849c12;
        private Dispatcher<Crew, HitInfo> _playerHit;
        private Dispatcher<Crew, HitInfo> _cubeHit;
        private Dispatcher<Crew, HitInfo> _machineHit;

        Dispatcher<Crew, HitInfo> Crew.GetHitSecondaryImpact() { return _hitSecondaryImpact; }
        Dispatcher<Crew, HitInfo> Crew.GetCubeDestroyedDispatcher() { return _cubeDestroyed; }
        Dispatcher<Crew, HitInfo> Crew.GetMissDispatcher() { return _miss; }
        Dispatcher<Crew, HitInfo> Crew.__nbb50baa55847446fee849c12() { return _nbb50baa55847446fee849c12; }
        Dispatcher<Crew, HitInfo> Crew.onPlayerHit { get { return _playerHit; } }
        Dispatcher<Crew, HitInfo> Crew.onCubeHit { get { return _cubeHit; } }
        Dispatcher<Crew, HitInfo> Crew.onMachineHit { get { return _machineHit; } }
        #endregion

        /// <summary>
        /// The default is 10. The value is exposed only through IRecoilSource.GetRecoilForce.
        /// </summary>
        public float recoilForce = 10f;
        public float lockConeDotLowerLimit = 0.996f;

        /// <summary>
        /// Through this interface, GetName yields hitAudioEvent and GetFooterText yields
        /// enemyHasHitOtherAudioEvent, not display text.
        /// </summary>
        GameObject AnimationComponent2.GetFirstObject() { return impactSuccessfulPrefab; }

        GameObject AnimationComponent2.GetSecondObject() { return impactSuccessfulPrefab_E; }

        string AnimationComponent2.GetName() { return hitAudioEvent; }

        string AnimationComponent2.GetEnemyHasHitPlayerAudioEvent() { return enemyHasHitPlayerAudioEvent; }

        string AnimationComponent2.GetFooterText() { return enemyHasHitOtherAudioEvent; }

        GameObject AudioComponent2.GetImpactShieldPrefab() { return impactShieldPrefab; }

        GameObject AudioComponent2.GetImpactShieldPrefabEnemy() { return impactShieldPrefab_E; }

        string AudioComponent2.GetImpactShieldAudioEvent() { return impactShieldAudioEvent; }

        string AudioComponent2.GetImpactShieldAudioEventHitMe() { return impactShieldAudioEventHitMe; }

        GameObject StatsComponent2.GetImpactProtoniumPrefab() { return impactProtoniumPrefab; }

        GameObject StatsComponent2.GetImpactProtoniumPrefabEnemy() { return impactProtoniumPrefab_E; }

        GameObject InventoryComponent2.GetImpactSelfPrefab() { return impactSelfPrefab; }

        string InventoryComponent2.GetImpactSelfAudioEvent() { return impactSelfAudioEvent; }

        /// <summary>
        /// This GetFirstObject returns the environment prefab, while AnimationComponent2 and
        /// InputComponent2 return other prefabs; the result depends on the interface the caller
        /// casts to.
        /// </summary>
        GameObject INamedObject.GetFirstObject() { return impactEnvironmentPrefab; }

        string INamedObject.GetName() { return impactEnvironmentAudioEvent; }

        GameObject InputComponent2.GetFirstObject() { return impactFusionShieldPrefab; }

        GameObject InputComponent2.GetSecondObject() { return impactFusionShieldPrefab_E; }

        string InputComponent2.GetName() { return impactFusionAudioEvent; }

        public bool looseLock;
        public bool notifyTargetAboutLock;

        #region IHealthSource
        /// <summary>
        /// This flag is exposed as IsPowerOn and is false until SetPowerOn is called.
        /// </summary>
        private bool _shotReadyWasAlreadyExecuted;

        bool IHealthSource.GetIsReadyToFire() { return _shotReadyWasAlreadyExecuted; }

        void IHealthSource.SetIsReadyToFire(bool value) { _shotReadyWasAlreadyExecuted = value; }

        /// <summary>
        /// This value is exposed as the power level through GetPowerLevel and SetPowerLevel.
        /// </summary>
        private float _readyToFireTime;

        float IHealthSource.GetReadyDelay() { return _readyToFireTime; }

        void IHealthSource.SetReadyDelay(float value) { _readyToFireTime = value; }

        Dispatcher<IHealthSource, int> IHealthSource.GetShotIsReadyToFire() { return _shotIsReadyToFire; }

        Dispatcher<IHealthSource, int> IHealthSource.GetShotIsGoingToBeFired() { return _shotIsGoingToBeFired; }

        Dispatcher<IHealthSource, int> IHealthSource.GetHealthChangedDispatcher() { return _healthChanged; }

        Dispatcher<IHealthSource, int> IHealthSource.GetTargetSelectedDispatcher() { return _targetSelected; }

        Dispatcher<IHealthSource, int> IHealthSource.notifiySpinningClients { get { return _notifiySpinningClients; } }

        Dispatcher<IHealthSource, int> IHealthSource.HealthEvents { get { return _healthEvents; } }

        Dispatcher<IHealthSource, int> IHealthSource.GetDamageObserver() { return _damageObserver; }

        Dispatcher<IHealthSource, int> IHealthSource.GetMovementState() { return _movementState; }

        Dispatcher<IHealthSource, int> IHealthSource.GetFireEvent() { return _fireEvent; }

        Dispatcher<IHealthSource, int> IHealthSource.GetWeaponFiredDispatcher() { return _n8a513c5f9e561c36c6f6d9f5; }
        #endregion

        #region IRecoilSource
        float IRecoilSource.GetRecoilForce() { return recoilForce; }
        #endregion
    }
}
