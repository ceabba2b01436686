/*
 * Stores a nano beam weapon's tunable settings and runtime state, and exposes each one through
 * explicitly implemented interface getters and setters, so callers can reach them only through
 * those interfaces. Inspector fields supply the beam prefabs, the impact prefabs for successful,
 * self and environment hits, and the audio event names, some with an _E enemy variant. Other
 * systems write the fire rate, fire timings, cooldown, readiness, ready delay, weight and graphics
 * controller, and this component only stores them. Hit and shot notifications go through
 * dispatchers that exist only after Awake has run.
 */
using UnityEngine;
using Svelto.ECS.Legacy;

namespace Simulation.Hardware.Weapons.Nano
{
    /// <summary>
    /// Every interface member is a direct field read or write, with no validation and no side
    /// effects.
    /// </summary>
    sealed class NanoWeaponMonoBehaviour : MonoBehaviour, AudioComponent4, Crew, AnimationComponent2, InventoryComponent2, INamedObject, IRecoilSource, IHealthSource, ActorStats, INamedEntity, ILabelProvider, ProjectileStats, INanoBeamHolder, IBeamPrefabSource, IWeaponAudioSource, IWeightedValue, FootprintComponent
    {
        /// <summary>
        /// The default of 10 applies only until Unity deserializes the object, because a value
        /// serialized in the inspector replaces it.
        /// </summary>
        public float recoilForce = 10;

        /// <summary>
        /// Fields without a suffix and those ending in _E are handed out by separate getters. For
        /// example, GetBeamPrefab returns beamPrefab and GetBeamPrefabEnemy returns beamPrefab_E.
        /// </summary>
        public GameObject beamPrefab;
        public GameObject beamPrefab_E;
        public GameObject impactSuccessfulPrefab;
        public GameObject impactSuccessfulPrefab_E;
        public GameObject impactSelfPrefab;
        public GameObject impactEnvironmentPrefab;

        /// <summary>
        /// These audio event names stay empty unless they are set in the inspector, except for the
        /// fields given initializers.
        /// </summary>
        public string firingAudio;
        /// <summary>
        /// The defaults are looked up once, when the component is constructed. Because these are
        /// serialized public fields, any value stored on the object overrides them.
        /// </summary>
        public string laserStartAudio = ObfuscatedStrings.GetString(1517137387);
        public string laserLoopAudio = ObfuscatedStrings.GetString(1517137354);
        public string laserEndAudio = ObfuscatedStrings.GetString(1517137320);
        public string disruptorStartAudio = ObfuscatedStrings.GetString(1517137293);
        public string disruptorLoopAudio = ObfuscatedStrings.GetString(1517137259);
        public string disruptorEndAudio = ObfuscatedStrings.GetString(1517137216);

        public string noFireAudio;

        public string hitGroundAudio = ObfuscatedStrings.GetString(1517137180);
        public string hitAudioEvent;
        public string enemyHasHitPlayerAudioEvent;
        public string enemyHasHitOtherAudioEvent;
        public string impactSelfAudioEvent;
        public string impactEnvironmentAudioEvent;

        /// <summary>
        /// Each dispatcher stays null until Awake runs, so any getter that returns one gives null
        /// if it is called earlier. Unity calls Awake only once the GameObject is active.
        /// </summary>
        Dispatcher<ActorStats, ItemDescriptor> _fireTimingsLoaded;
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
        Dispatcher<Crew, HitInfo> _hitEnemy;
        Dispatcher<Crew, HitInfo> _hitAlly;
        Dispatcher<Crew, HitInfo> _hitEnemySplash;
        Dispatcher<Crew, HitInfo> _hitShield;
        Dispatcher<Crew, HitInfo> _hitSelf;
        Dispatcher<Crew, HitInfo> _hitEnvironment;
        Dispatcher<Crew, HitInfo> _hitProtonium;
        Dispatcher<Crew, HitInfo> _hitFusionShield;
        Dispatcher<Crew, HitInfo> _hitSecondaryImpact;
        Dispatcher<Crew, HitInfo> _cubeDestroyed;
        Dispatcher<Crew, HitInfo> _miss;
        Dispatcher<Crew, HitInfo> _nbb50baa55847446fee849c12;
        Dispatcher<Crew, HitInfo> _playerHit;
        Dispatcher<Crew, HitInfo> _cubeHit;
        Dispatcher<Crew, HitInfo> _machineHit;

        /// <summary>
        /// This is null until it is assigned through INanoBeamHolder.SetGfxController.
        /// </summary>
        NanoBeamGfxController _gfxController;

        float _nextShotTime;

        /// <summary>
        /// Unity does not serialize these private fields, so they start at zero or false on every
        /// instance, and _fireTimings starts as null, until a setter writes them.
        /// </summary>
        float _fireRate;
        float[] _fireTimings;
        float _cooldownTime;
        float _projectileSpeed;
        bool _isReadyToFire;
        float _readyDelay;
        float _weight;

        /// <summary>
        /// This explicit auto-property can be read and written only through an AudioComponent4
        /// reference, and Unity does not serialize it.
        /// </summary>
        float AudioComponent4.maxRange { get; set; }

        /// <summary>
        /// Each event gets its own new dispatcher, built with this component, so no two weapon
        /// instances share a dispatcher.
        /// </summary>
        void Awake()
        {
            _fireTimingsLoaded = new Dispatcher<ActorStats, ItemDescriptor>(this);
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

        GameObject AnimationComponent2.GetFirstObject()
        {
            return impactSuccessfulPrefab;
        }

        GameObject AnimationComponent2.GetSecondObject()
        {
            return impactSuccessfulPrefab_E;
        }

        string AnimationComponent2.GetName()
        {
            return hitAudioEvent;
        }

        string AnimationComponent2.GetEnemyHasHitPlayerAudioEvent()
        {
            return enemyHasHitPlayerAudioEvent;
        }

        string AnimationComponent2.GetFooterText()
        {
            return enemyHasHitOtherAudioEvent;
        }

        GameObject InventoryComponent2.GetImpactSelfPrefab()
        {
            return impactSelfPrefab;
        }

        string InventoryComponent2.GetImpactSelfAudioEvent()
        {
            return impactSelfAudioEvent;
        }

        /// <summary>
        /// This returns the environment impact prefab, and GetName below returns the environment
        /// impact audio event.
        /// </summary>
        GameObject INamedObject.GetFirstObject()
        {
            return impactEnvironmentPrefab;
        }

        string INamedObject.GetName()
        {
            return impactEnvironmentAudioEvent;
        }

        float ActorStats.GetFireRate()
        {
            return _fireRate;
        }

        void ActorStats.SetFireRate(float value)
        {
            _fireRate = value;
        }

        float[] ActorStats.GetFireTimings()
        {
            return _fireTimings;
        }

        /// <summary>
        /// The caller's array is stored by reference, so later edits to that array show up in
        /// GetFireTimings. A null value is stored as it is.
        /// </summary>
        void ActorStats.SetFireTimings(float[] value)
        {
            _fireTimings = value;
        }

        /// <summary>
        /// Every call returns the same instance, so subscribers and the sender use one object.
        /// </summary>
        Dispatcher<ActorStats, ItemDescriptor> ActorStats.GetFireTimingsLoaded()
        {
            return _fireTimingsLoaded;
        }

        float ProjectileStats.GetCooldownTime()
        {
            return _cooldownTime;
        }

        void ProjectileStats.SetCooldownTime(float value)
        {
            _cooldownTime = value;
        }

        void ProjectileStats.SetProjectileSpeed(float value)
        {
            _projectileSpeed = value;
        }

        bool IHealthSource.GetIsReadyToFire()
        {
            return _isReadyToFire;
        }

        void IHealthSource.SetIsReadyToFire(bool value)
        {
            _isReadyToFire = value;
        }

        float IHealthSource.GetReadyDelay()
        {
            return _readyDelay;
        }

        void IHealthSource.SetReadyDelay(float value)
        {
            _readyDelay = value;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetShotIsReadyToFire()
        {
            return _shotIsReadyToFire;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetShotIsGoingToBeFired()
        {
            return _shotIsGoingToBeFired;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetHealthChangedDispatcher()
        {
            return _healthChanged;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetTargetSelectedDispatcher()
        {
            return _targetSelected;
        }

        Dispatcher<IHealthSource, int> IHealthSource.notifiySpinningClients
        {
            get { return _notifiySpinningClients; }
        }

        Dispatcher<IHealthSource, int> IHealthSource.HealthEvents
        {
            get { return _healthEvents; }
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetDamageObserver()
        {
            return _damageObserver;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetMovementState()
        {
            return _movementState;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetFireEvent()
        {
            return _fireEvent;
        }

        Dispatcher<IHealthSource, int> IHealthSource.GetWeaponFiredDispatcher()
        {
            return _n8a513c5f9e561c36c6f6d9f5;
        }

        float IRecoilSource.GetRecoilForce()
        {
            return recoilForce;
        }

        /// <summary>
        /// Each hit category has its own dispatcher, so a listener on GetHitEnemy receives nothing
        /// that is sent through GetHitAlly or the other categories.
        /// </summary>
        Dispatcher<Crew, HitInfo> Crew.GetHitEnemy()
        {
            return _hitEnemy;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitAlly()
        {
            return _hitAlly;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitEnemySplash()
        {
            return _hitEnemySplash;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitShield()
        {
            return _hitShield;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitSelf()
        {
            return _hitSelf;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitEnvironment()
        {
            return _hitEnvironment;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitProtonium()
        {
            return _hitProtonium;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitFusionShield()
        {
            return _hitFusionShield;
        }

        Dispatcher<Crew, HitInfo> Crew.GetHitSecondaryImpact()
        {
            return _hitSecondaryImpact;
        }

        Dispatcher<Crew, HitInfo> Crew.GetCubeDestroyedDispatcher()
        {
            return _cubeDestroyed;
        }

        Dispatcher<Crew, HitInfo> Crew.GetMissDispatcher()
        {
            return _miss;
        }

        Dispatcher<Crew, HitInfo> Crew.__nbb50baa55847446fee849c12()
        {
            return _nbb50baa55847446fee849c12;
        }

        Dispatcher<Crew, HitInfo> Crew.onPlayerHit
        {
            get { return _playerHit; }
        }

        Dispatcher<Crew, HitInfo> Crew.onCubeHit
        {
            get { return _cubeHit; }
        }

        Dispatcher<Crew, HitInfo> Crew.onMachineHit
        {
            get { return _machineHit; }
        }

        string INamedEntity.GetDisplayName()
        {
            return firingAudio;
        }

        string ILabelProvider.GetLabel()
        {
            return noFireAudio;
        }

        NanoBeamGfxController INanoBeamHolder.GetGfxController()
        {
            return _gfxController;
        }

        void INanoBeamHolder.SetGfxController(NanoBeamGfxController value)
        {
            _gfxController = value;
        }

        float FootprintComponent.GetNextShotTime()
        {
            return _nextShotTime;
        }

        void FootprintComponent.SetNextShotTime(float value)
        {
            _nextShotTime = value;
        }

        GameObject IBeamPrefabSource.GetBeamPrefab()
        {
            return beamPrefab;
        }

        GameObject IBeamPrefabSource.GetBeamPrefabEnemy()
        {
            return beamPrefab_E;
        }

        /// <summary>
        /// The start, loop and end names are returned unchanged, and the disruptor has the same
        /// three below.
        /// </summary>
        string IWeaponAudioSource.GetLaserStartAudio()
        {
            return laserStartAudio;
        }

        string IWeaponAudioSource.GetLaserLoopAudio()
        {
            return laserLoopAudio;
        }

        string IWeaponAudioSource.GetLaserEndAudio()
        {
            return laserEndAudio;
        }

        string IWeaponAudioSource.GetDisruptorStartAudio()
        {
            return disruptorStartAudio;
        }

        string IWeaponAudioSource.GetDisruptorLoopAudio()
        {
            return disruptorLoopAudio;
        }

        string IWeaponAudioSource.GetDisruptorEndAudio()
        {
            return disruptorEndAudio;
        }

        string IWeaponAudioSource.GetHitGroundAudio()
        {
            return hitGroundAudio;
        }

        /// <summary>
        /// The weight is only stored here, and nothing in this component reads it.
        /// </summary>
        float IWeightedValue.GetWeight()
        {
            return _weight;
        }

        void IWeightedValue.SetWeight(float value)
        {
            _weight = value;
        }
    }
}
