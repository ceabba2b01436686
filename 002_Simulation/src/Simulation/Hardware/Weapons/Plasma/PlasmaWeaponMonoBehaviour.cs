/*
 * Holds a plasma weapon's impact prefabs, audio event names and recoil force, all set in the
 * inspector, plus its firing and accuracy numbers, and hands them out through explicitly
 * implemented interfaces. Many interface members read fields whose names differ from the member's
 * name; for example, DamageCurve.GetFadeInSpeed reads _maxAccuracyShots, so trace the field rather
 * than the accessor name. Awake must run before any dispatcher getter is used, because every
 * Dispatcher field is null until then. No firing logic lives here: other code reads and writes
 * these values and uses the dispatchers.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Plasma
{
    /// <summary>
    /// Every interface is implemented explicitly, so these members can only be reached through a
    /// reference of the interface type, never through the class itself.
    /// </summary>
    internal sealed class PlasmaWeaponMonoBehaviour : MonoBehaviour, AudioComponent4, Crew, DamageCurve,
        AnimationComponent2, AudioComponent2, InventoryComponent2, StatsComponent2, InputComponent2,
        NetworkComponent2, IRecoilSource, IHealthSource, ActorStats, INamedEntity, ILabelProvider, ProjectileStats, SpinSettings
    {
        /// <summary>
        /// Impact prefabs come in pairs, a plain one and an _E one, and each pair is returned
        /// through one interface below; impactSelfPrefab has no _E partner.
        /// </summary>
        public GameObject impactSuccessfulPrefab;
        public GameObject impactSuccessfulPrefab_E;

        public GameObject impactShieldPrefab;
        public GameObject impactShieldPrefab_E;

        public GameObject impactSelfPrefab;

        public GameObject impactProtoniumPrefab;
        public GameObject impactProtoniumPrefab_E;

        public GameObject impactFusionShieldPrefab;
        public GameObject impactFusionShieldPrefab_E;

        public GameObject secondaryImpactPrefab;
        public GameObject secondaryImpactPrefab_E;

        /// <summary>
        /// These audio event names are returned unchanged by the accessors below, so an unset
        /// inspector field reaches callers as it is.
        /// </summary>
        public string firingAudio;
        public string noFireAudio;
        public string hitAudioEvent;
        public string enemyHasHitPlayerAudioEvent;
        public string enemyHasHitOtherAudioEvent;
        public string impactShieldAudioEvent;
        public string impactShieldAudioEventHitMe;
        public string impactSelfAudioEvent;
        public string impactFusionAudioEvent;

        /// <summary>
        /// Firing-cycle dispatchers stay null until Awake, so a getter called earlier returns null.
        /// </summary>
        private Dispatcher<ActorStats, ItemDescriptor> _fireTimingsLoaded;
        private Dispatcher<IHealthSource, int> _shotIsReadyToFire;
        private Dispatcher<IHealthSource, int> _shotIsGoingToBeFired;
        private Dispatcher<IHealthSource, int> _healthChanged;
        private Dispatcher<IHealthSource, int> _targetSelected;
        private Dispatcher<IHealthSource, int> _notifiySpinningClients;
        private Dispatcher<IHealthSource, int> _healthEvents;
        private Dispatcher<IHealthSource, int> _damageObserver;
        private Dispatcher<IHealthSource, int> _movementState;
        private Dispatcher<IHealthSource, int> _fireEvent;
        private Dispatcher<IHealthSource, int> _n8a513c5f9e561c36c6f6d9f5;
        private Dispatcher<SpinSettings, int> _cooldownChanged;

        /// <summary>
        /// There is one dispatcher per hit kind, so a listener on one kind never receives another
        /// kind's HitInfo.
        /// </summary>
        private Dispatcher<Crew, HitInfo> _hitEnemy;
        private Dispatcher<Crew, HitInfo> _hitAlly;
        private Dispatcher<Crew, HitInfo> _hitEnemySplash;
        private Dispatcher<Crew, HitInfo> _hitShield;
        private Dispatcher<Crew, HitInfo> _hitSelf;
        private Dispatcher<Crew, HitInfo> _hitEnvironment;
        private Dispatcher<Crew, HitInfo> _hitProtonium;
        private Dispatcher<Crew, HitInfo> _hitFusionShield;
        private Dispatcher<Crew, HitInfo> _hitSecondaryImpact;
        private Dispatcher<Crew, HitInfo> _cubeDestroyed;
        private Dispatcher<Crew, HitInfo> _miss;
        private Dispatcher<Crew, HitInfo> _nbb50baa55847446fee849c12;
        private Dispatcher<Crew, HitInfo> _playerHit;
        private Dispatcher<Crew, HitInfo> _cubeHit;
        private Dispatcher<Crew, HitInfo> _machineHit;

        /// <summary>
        /// These fields are plain storage that start at zero, false or null, and they are only read
        /// or written through the interface accessors below.
        /// </summary>
        private float _timeToLoadRound;
        private float[] _roundTypeToLoadingTime;
        private float _maxRange;
        private float _cooldownTime;
        private float _projectileSpeed;
        private float _maxAccuracyShots;
        private float _minAccuracyShots;
        private float _accuracyRecoveryPerSecond;
        private float _accuracyLossPerShot;
        private float _damageRadius;
        private float _maxDamageRadius;
        private float _startingRadiusScale;
        private float _timeToFullDamage;
        private bool _isZooming;
        private float _reloadTimer;
        private float _cooldownResetTime;
        private float _cooldownStep;
        private float _maxCooldownMultiplier;

        /// <summary>
        /// The field is public with a default of 10, so the inspector can override it;
        /// IRecoilSource.GetRecoilForce returns it.
        /// </summary>
        public float recoilForce = 10;

        /// <summary>
        /// This returns the round loading time, not a rate per second; the value is whatever
        /// SetFireRate last stored.
        /// </summary>
        float ActorStats.GetFireRate()
        {
            return _timeToLoadRound;
        }

        void ActorStats.SetFireRate(float a)
        {
            _timeToLoadRound = a;
        }

        /// <summary>
        /// The array is stored and returned by reference, so a caller that edits the array it
        /// passed in changes the timings seen here; a null passed to the setter stays null.
        /// </summary>
        float[] ActorStats.GetFireTimings()
        {
            return _roundTypeToLoadingTime;
        }

        void ActorStats.SetFireTimings(float[] a)
        {
            _roundTypeToLoadingTime = a;
        }

        /// <summary>
        /// This returns the dispatcher built in Awake; nothing in this class raises it.
        /// </summary>
        Dispatcher<ActorStats, ItemDescriptor> ActorStats.GetFireTimingsLoaded()
        {
            return _fireTimingsLoaded;
        }

        float SpinSettings.GetResetTime()
        {
            return _cooldownResetTime;
        }

        float SpinSettings.GetCooldownStep()
        {
            return _cooldownStep;
        }

        float SpinSettings.GetMaxMultiplier()
        {
            return _maxCooldownMultiplier;
        }

        Dispatcher<SpinSettings, int> SpinSettings.GetObservable()
        {
            return _cooldownChanged;
        }

        float AudioComponent4.maxRange
        {
            get { return _maxRange; }
            set { _maxRange = value; }
        }

        /// <summary>
        /// The ProjectileStats values are the cooldown time and the projectile speed.
        /// </summary>
        float ProjectileStats.GetCooldownTime()
        {
            return _cooldownTime;
        }

        void ProjectileStats.SetCooldownTime(float a)
        {
            _cooldownTime = a;
        }

        void ProjectileStats.SetProjectileSpeed(float a)
        {
            _projectileSpeed = a;
        }

        /// <summary>
        /// The four DamageCurve pairs map onto the accuracy fields: fade-in speed to max accuracy
        /// shots, fade-out speed to min accuracy shots, start alpha to recovery per second, and end
        /// alpha to loss per shot.
        /// </summary>
        float DamageCurve.GetFadeInSpeed()
        {
            return _maxAccuracyShots;
        }

        void DamageCurve.SetFadeInSpeed(float a)
        {
            _maxAccuracyShots = a;
        }

        float DamageCurve.GetFadeOutSpeed()
        {
            return _minAccuracyShots;
        }

        void DamageCurve.SetFadeOutSpeed(float a)
        {
            _minAccuracyShots = a;
        }

        float DamageCurve.GetStartAlpha()
        {
            return _accuracyRecoveryPerSecond;
        }

        void DamageCurve.SetStartAlpha(float a)
        {
            _accuracyRecoveryPerSecond = a;
        }

        float DamageCurve.GetEndAlpha()
        {
            return _accuracyLossPerShot;
        }

        void DamageCurve.SetEndAlpha(float a)
        {
            _accuracyLossPerShot = a;
        }

        /// <summary>
        /// The damage radius grows from the starting radius scale to full size over the time to
        /// full damage; the projectile reads them as radius, min factor and falloff time.
        /// </summary>
        float DamageCurve.GetRadius()
        {
            return _damageRadius;
        }

        void DamageCurve.SetDamageRadius(float a)
        {
            _damageRadius = a;
        }

        void DamageCurve.SetMaxDamageRadius(float a)
        {
            _maxDamageRadius = a;
        }

        float DamageCurve.GetMinFactor()
        {
            return _startingRadiusScale;
        }

        void DamageCurve.SetStartingRadiusScale(float a)
        {
            _startingRadiusScale = a;
        }

        float DamageCurve.GetFalloffTime()
        {
            return _timeToFullDamage;
        }

        void DamageCurve.SetTimeToFullDamage(float a)
        {
            _timeToFullDamage = a;
        }

        /// <summary>
        /// The IHealthSource power flag holds the zoom state, and its power level holds the reload
        /// timer.
        /// </summary>
        bool IHealthSource.GetIsReadyToFire()
        {
            return _isZooming;
        }

        void IHealthSource.SetIsReadyToFire(bool a)
        {
            _isZooming = a;
        }

        float IHealthSource.GetReadyDelay()
        {
            return _reloadTimer;
        }

        void IHealthSource.SetReadyDelay(float a)
        {
            _reloadTimer = a;
        }

        /// <summary>
        /// PowerChanged returns the shot-ready dispatcher and PowerStateChanged returns the
        /// shot-about-to-fire one; swapping them would send listeners the wrong firing stage.
        /// </summary>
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
        /// AnimationComponent2 exposes the successful-hit prefab pair and three hit audio names;
        /// GetName gives hitAudioEvent and GetFooterText gives enemyHasHitOtherAudioEvent.
        /// </summary>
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

        GameObject AudioComponent2.GetImpactShieldPrefab()
        {
            return impactShieldPrefab;
        }

        GameObject AudioComponent2.GetImpactShieldPrefabEnemy()
        {
            return impactShieldPrefab_E;
        }

        string AudioComponent2.GetImpactShieldAudioEvent()
        {
            return impactShieldAudioEvent;
        }

        string AudioComponent2.GetImpactShieldAudioEventHitMe()
        {
            return impactShieldAudioEventHitMe;
        }

        GameObject InventoryComponent2.GetImpactSelfPrefab()
        {
            return impactSelfPrefab;
        }

        string InventoryComponent2.GetImpactSelfAudioEvent()
        {
            return impactSelfAudioEvent;
        }

        GameObject StatsComponent2.GetImpactProtoniumPrefab()
        {
            return impactProtoniumPrefab;
        }

        GameObject StatsComponent2.GetImpactProtoniumPrefabEnemy()
        {
            return impactProtoniumPrefab_E;
        }

        /// <summary>
        /// InputComponent2 serves the fusion shield impact pair and its audio event, not input
        /// data.
        /// </summary>
        GameObject InputComponent2.GetFirstObject()
        {
            return impactFusionShieldPrefab;
        }

        GameObject InputComponent2.GetSecondObject()
        {
            return impactFusionShieldPrefab_E;
        }

        string InputComponent2.GetName()
        {
            return impactFusionAudioEvent;
        }

        /// <summary>
        /// NetworkComponent2 serves only the secondary impact prefab pair.
        /// </summary>
        GameObject NetworkComponent2.GetFirstObject()
        {
            return secondaryImpactPrefab;
        }

        GameObject NetworkComponent2.GetSecondObject()
        {
            return secondaryImpactPrefab_E;
        }

        /// <summary>
        /// Each Crew getter returns the matching hit dispatcher built in Awake, or null if Awake
        /// has not run yet.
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

        /// <summary>
        /// The display name and the label are the firing and no-fire audio event names.
        /// </summary>
        string INamedEntity.GetDisplayName()
        {
            return firingAudio;
        }

        string ILabelProvider.GetLabel()
        {
            return noFireAudio;
        }

        /// <summary>
        /// Unity calls Awake once, before this component's Start. Each dispatcher is created here
        /// as a fresh instance with this component as its owner, so two weapons never share one.
        /// </summary>
        private void Awake()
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
            _cooldownChanged = new Dispatcher<SpinSettings, int>(this);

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
    }
}
