/*
 * Drives the visuals and sound events of a beam with two modes, a normal beam and an attacking
 * beam, each chosen from a BeamResult. StartBeam opens one mode. UpdateBeam swaps modes when the
 * result changes and keeps the active beam and its impact particle in place. StopBeam or
 * Deactivate shuts everything down. Both modes share one impact-effect slot and one hit-sound
 * slot, which SelectImpactEffect fills or clears. Effect objects, event names and
 * MuzzleFlashAttack are set through properties, and InitialiseBeamEffects must run before any
 * method that touches the muzzle flash.
 */
using Fabric;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Nano
{
    class NanoBeamGfxController : MonoBehaviour
    {
        public NanoBeamLaserGfx NormalBeam;
        public NanoBeamGfx AttackingBeam;

        /// <summary>
        /// The impact particle system now shown; at most one plays at a time, and
        /// ActivateImpactEffect compares against it so the same effect is not restarted.
        /// </summary>
        ParticleSystem _currentEffect;
        /// <summary>
        /// The object the hit sound was posted on and that sound's event name, kept so the same
        /// event can be stopped on the same object; a non-null object keeps ActivateSound from
        /// starting another.
        /// </summary>
        GameObject _currentHitObject;
        string _currentAudio;

        ParticleSystem _muzzleFlashAttackParticle;

        ParticleSystem _dustImpactEffect;
        ParticleSystem _hitSelfEffect;
        GameObject _muzzleFlashAttack;

        string _laserStart;
        string _laserLoop;
        string _laserEnd;

        string _disruptorStart;
        string _disruptorLoop;
        string _disruptorEnd;

        string _audioHitGround;
        
        /// <summary>
        /// The given object must carry a ParticleSystem, since the impact code uses the component
        /// directly.
        /// </summary>
        public GameObject DustImpactEffect
        {
            set { _dustImpactEffect = value.GetComponent<ParticleSystem>(); }
        }

        public GameObject HitSelfEffect
        {
            set { _hitSelfEffect = value.GetComponent<ParticleSystem>(); }
        }

        public GameObject MuzzleFlashAttack
        {
            private get { return _muzzleFlashAttack; }
            set { _muzzleFlashAttack = value; }
        }

        public string LaserStart
        {
            get { return _laserStart; }
            set { _laserStart = value; }
        }

        public string LaserLoop
        {
            get { return _laserLoop; }
            set { _laserLoop = value; }
        }

        public string LaserEnd
        {
            get { return _laserEnd; }
            set { _laserEnd = value; }
        }

        public string DisruptorStart
        {
            get { return _disruptorStart; }
            set { _disruptorStart = value; }
        }

        public string DisruptorLoop
        {
            get { return _disruptorLoop; }
            set { _disruptorLoop = value; }
        }

        public string DisruptorEnd
        {
            get { return _disruptorEnd; }
            set { _disruptorEnd = value; }
        }

        public string AudioHitGround
        {
            get { return _audioHitGround; }
            set { _audioHitGround = value; }
        }

        /// <summary>
        /// Write-only; the same range goes to both beams, so either mode reaches equally far.
        /// </summary>
        public float MaxRange
        {
            set
            {
                NormalBeam.MaxRange = value;
                AttackingBeam.MaxRange = value;
            }
        }

        /// <summary>
        /// Both beam objects start hidden, and StartBeam or UpdateBeam turns one on.
        /// </summary>
        void Start()
        {
            NormalBeam.gameObject.SetActive(false);
            AttackingBeam.gameObject.SetActive(false);
        }

        /// <summary>
        /// Caches the muzzle flash particle system. MuzzleFlashAttack must already be set, and
        /// every path that plays or stops the muzzle flash uses this cache.
        /// </summary>
        public void InitialiseBeamEffects()
        {
            _muzzleFlashAttackParticle = MuzzleFlashAttack.GetComponent<ParticleSystem>();
        }

        internal void UpdateBeam(Vector3 origin, float maxRange, ref BeamResult info, Vector3 gfxOriginNrm)
        {
            // Attacking mode needs attackingBird set and attackingGround clear; for example,
            // attackingBird true together with attackingGround true still gives the normal beam.
            var isAttacking = info.attackingBird && !info.attackingGround;

            // These locals map BeamResult fields onto SelectImpactEffect's parameter order. As a
            // result, isHitGround (attackingGround) drives the hit-self effect and isHitBird
            // (attackingSelf) drives the dust effect.
            var wasHit = info.hitGround;
            var isHitSelf = info.attackingBird;
            var isHitGround = info.attackingGround;
            var isHitBird = info.attackingSelf;
            var targetType = info.type;

            // Modes switch only on a change. Entering attack starts the attacking beam, stops the
            // normal one and shows the muzzle flash. It also plays the disruptor start and loop,
            // stops the laser loop and plays the laser end.
            if (isAttacking && !AttackingBeam.IsActive)
            {
                AttackingBeam.StartBeam(maxRange);
                SelectImpactEffect(wasHit, isHitSelf, isHitGround, isHitBird, targetType);
                UpdateImpactEffect(origin, gfxOriginNrm);
                
                
                NormalBeam.StopBeam();

                MuzzleFlashAttack.SetActive(true);
                _muzzleFlashAttackParticle.Play(true);

                EventManager.Instance.PostEvent(_disruptorStart, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_disruptorLoop, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_laserLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(_laserEnd, EventAction.PlaySound, null, gameObject);
            }
            else if (!isAttacking && AttackingBeam.IsActive)
            {
                AttackingBeam.StopBeam();
                NormalBeam.StartBeam(maxRange);
                SelectImpactEffect(wasHit, isHitSelf, isHitGround, isHitBird, targetType);
                UpdateImpactEffect(origin, gfxOriginNrm);

                MuzzleFlashAttack.SetActive(false);
                _muzzleFlashAttackParticle.Stop(true);
                EventManager.Instance.PostEvent(_disruptorEnd, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_disruptorLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(_laserLoop, EventAction.PlaySound, null, gameObject);
            }

            // Every call advances whichever beam is active, whether or not a switch just happened.
            if (NormalBeam.IsActive)
            {
                NormalBeam.UpdateBeam(origin, maxRange);
            }

            if (AttackingBeam.IsActive)
            {
                AttackingBeam.UpdateBeam(origin, maxRange);
            }

            // The impact effect is reselected and repositioned on every call, so it follows hits
            // that change without a mode switch. Selecting the same effect again does nothing in
            // ActivateImpactEffect.
            SelectImpactEffect(info.hitGround, info.attackingBird, info.attackingGround, info.attackingSelf, info.type);
            UpdateImpactEffect(origin, gfxOriginNrm);
        }

        /// <summary>
        /// Opens a beam without checking what is already active, choosing the mode by the same rule
        /// as UpdateBeam; only the attacking mode shows the muzzle flash.
        /// </summary>
        internal void StartBeam(Vector3 origin, float maxRange, ref BeamResult info, Vector3 gfxOriginNrm)
        {
            var isAttacking = info.attackingBird && !info.attackingGround;
            var wasHit = info.hitGround;
            var isHitSelf = info.attackingBird;
            var isHitGround = info.attackingGround;
            var isHitBird = info.attackingSelf;
            var targetType = info.type;

            if (isAttacking)
            {
                AttackingBeam.StartBeam(maxRange);
                SelectImpactEffect(wasHit, isHitSelf, isHitGround, isHitBird, targetType);
                UpdateImpactEffect(origin, gfxOriginNrm);

                EventManager.Instance.PostEvent(_disruptorStart, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_disruptorLoop, EventAction.PlaySound, null, gameObject);

                MuzzleFlashAttack.SetActive(true);
                _muzzleFlashAttackParticle.Play(true);
            }
            else
            {
                NormalBeam.StartBeam(maxRange);
                SelectImpactEffect(wasHit, isHitSelf, isHitGround, isHitBird, targetType);
                UpdateImpactEffect(origin, gfxOriginNrm);

                EventManager.Instance.PostEvent(_laserLoop, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_laserStart, EventAction.PlaySound, null, gameObject);
            }
        }

        /// <summary>
        /// Clearing the impact effect first also stops the hit sound. Each beam is then stopped
        /// only if it is active, which posts its end sound and stops its loop.
        /// </summary>
        public void StopBeam()
        {
            DeactivateImpactEffect(_currentEffect);

            if (AttackingBeam.IsActive)
            {
                AttackingBeam.StopBeam();

                EventManager.Instance.PostEvent(_disruptorEnd, EventAction.PlaySound, null, gameObject);
                EventManager.Instance.PostEvent(_disruptorLoop, EventAction.StopSound, null, gameObject);

                MuzzleFlashAttack.SetActive(false);
                _muzzleFlashAttackParticle.Stop(true);
            }

            if (NormalBeam.IsActive)
            {
                NormalBeam.StopBeam();
                EventManager.Instance.PostEvent(_laserLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(_laserEnd, EventAction.PlaySound, null, gameObject);
            }
        }

        /// <summary>
        /// Switching to a different effect first deactivates the old one. That also stops the hit
        /// sound and clears _currentHitObject, so ActivateSound can post a new one.
        /// </summary>
        void ActivateImpactEffect(ParticleSystem effect)
        {
            if (_currentEffect != effect)
            {
                DeactivateImpactEffect(_currentEffect);
                _currentEffect = effect;
                effect.gameObject.SetActive(true);
                effect.Play(true);
            }
        }

        /// <summary>
        /// The hit sound is stopped even when the effect is null or already hidden; _currentEffect
        /// is cleared only when an active effect is stopped.
        /// </summary>
        void DeactivateImpactEffect(ParticleSystem effect)
        {
            if (_currentHitObject != null)
            {
                EventManager.Instance.PostEvent(_currentAudio, EventAction.StopSound, null, _currentHitObject);
                _currentHitObject = null;
            }

            if (effect != null && effect.gameObject.activeSelf)
            {
                effect.Stop(true);
                effect.Clear(true);
                effect.gameObject.SetActive(false);
                _currentEffect = null;
            }
        }

        /// <summary>
        /// hitBird is checked before hitGroundBird, so when both are true the hit-self effect wins;
        /// when neither is true, any current effect is removed.
        /// </summary>
        void SelectImpactEffect(bool hitGround, bool hitSelf, bool hitBird, bool hitGroundBird, TargetType targetType)
        {
            if (hitBird)
            {
                ActivateImpactEffect(_hitSelfEffect);
                ActivateSound(_hitSelfEffect.gameObject, AudioHitGround);
            }
            else if (hitGroundBird)
            {
                // On a FusionShield target this branch changes nothing, leaving the current effect
                // and sound as they were.
                if (targetType != TargetType.FusionShield)
                {
                    ActivateImpactEffect(_dustImpactEffect);
                    ActivateSound(_dustImpactEffect.gameObject, AudioHitGround);
                }
            }
            else
            {
                DeactivateImpactEffect(_currentEffect);
            }
        }

        /// <summary>
        /// Starts a sound only when none is tracked. For example, when this is called every frame
        /// with the same effect, the first call posts the event and later calls do nothing until
        /// DeactivateImpactEffect clears _currentHitObject.
        /// </summary>
        void ActivateSound(GameObject hitObject, string audioName)
        {
            if (_currentHitObject == null)
            {
                _currentHitObject = hitObject;
                EventManager.Instance.PostEvent(audioName, EventAction.PlaySound, null, _currentHitObject);
                _currentAudio = audioName;
            }
        }


        /// <summary>
        /// Places the current effect at pos, facing along normal; with no current effect nothing
        /// moves.
        /// </summary>
        void UpdateImpactEffect(Vector3 pos, Vector3 normal)
        {
            if (_currentEffect != null)
            {
                var rotation = Quaternion.LookRotation(normal);
                _currentEffect.transform.position = pos;
                _currentEffect.transform.rotation = rotation;
            }
        }

        /// <summary>
        /// Stops both beams and the muzzle flash without posting end sounds; all sound and
        /// impact-effect cleanup is skipped when no EventManager instance exists.
        /// </summary>
        public void Deactivate()
        {
            AttackingBeam.StopBeam();
            MuzzleFlashAttack.SetActive(false);
            _muzzleFlashAttackParticle.Stop(true);
            NormalBeam.StopBeam();

            if (EventManager.Instance != null)
            {
                DeactivateImpactEffect(_currentEffect);
                EventManager.Instance.PostEvent(_disruptorLoop, EventAction.StopSound, null, gameObject);
                EventManager.Instance.PostEvent(_laserLoop, EventAction.StopSound, null, gameObject);
                if (_currentHitObject != null)
                {
                    EventManager.Instance.PostEvent(_audioHitGround, EventAction.StopSound, null, _currentHitObject);
                    _currentHitObject = null;
                }             
            }
        }
    }
}
