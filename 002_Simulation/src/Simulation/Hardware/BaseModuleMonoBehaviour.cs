/*
 * Holds one module's state and exposes it through many explicitly implemented interfaces, so each
 * entity node sees only its own slice of the same object. Awake creates every event dispatcher.
 * After that, OnEnable and OnDisable flip the destroyed flag and the weapon-enabled dispatcher.
 * The owning machine's setup pushes ownership, item descriptor, rigidbody and dimensions in
 * through the Set methods. The alignment rectifier toggles the alignment flag through its listener
 * calls, and IAlignmentStatus reads it back.
 */
using UnityEngine;
using Svelto.ECS;
using Svelto.ECS.Legacy;
using Svelto.ES.Legacy;

namespace Simulation.Hardware
{
    /// <summary>
    /// Base class for all module scripts where each specific script can derive from
    /// </summary>
    internal class BaseModuleMonoBehaviour : MonoBehaviour, IComponent, IAlignmentRectifierListener, IAlignmentStatus, ActivationEvent, IRigidbodyHolder, AnimationComponent, ViewState, CooldownEvents, StatsState, ActorInput, ChunkState, ActorIdentity, AttachmentData, OwnerRef
    {
        /// <summary>
        /// True while the component is disabled; ActorIdentity.IsSet reports this flag.
        /// </summary>
        private bool _isDestroyed;
        /// <summary>
        /// Set only at the end of Awake, so OnEnable and OnDisable touch _weaponEnabled only once
        /// it exists; otherwise they would dereference null.
        /// </summary>
        private bool _eventsInitialised;
        private DispatcherOnChange<bool> _weaponEnabled;

        private Dispatcher<ActivationEvent, int> _activate;

        private int _ownerId;
        private int _ownerTeam;
        private int _machineId;
        private bool _weaponOwnedByMe;
        private bool _isEnemy;
        private bool _ownedByAi;
        private ItemDescriptor _itemDescriptor;

        private Rigidbody _rigidbody;
        private Vector3 _machineSize;
        private Vector3 _machineCenter;
        private bool _alignmentRectifing;

        private Dispatcher<CooldownEvents, int> _startCooldown;
        private Dispatcher<CooldownEvents, ItemCategory> _resetCooldown;
        private Dispatcher<CooldownEvents, ItemCategory> _notEnoughPower;
        private Dispatcher<CooldownEvents, ItemCategory> _cooldownStillActive;
        private Dispatcher<StatsState, int> _activationConfirmed;

        /// <summary>
        /// Plain storage exposed through OwnerRef, AttachmentData and ViewState. This class never
        /// reads or changes these fields itself, so their meaning comes only from the code that
        /// sets them.
        /// </summary>
        private float _scale;
        private float _factor;
        private float _cameraShake;
        private float _rofTokenSpent;
        private float _rotationCost;
        private float _timer;
        private float _maxRange;
        private float _placementRange;

        #region alignment rectification
        
	    /// <summary>
	    /// The flag stays true from this call until AlignmentRectifierEnded, and a second start
	    /// without an end leaves it true.
	    /// </summary>
	    void IAlignmentRectifierListener.AlignmentRectifierStarted()
	    {
	        _alignmentRectifing = true;
	    }

	    void IAlignmentRectifierListener.AlignmentRectifierEnded()
	    {
	        _alignmentRectifing = false;
	    }

        bool IAlignmentStatus.alignmentRectifing
        {
            get { return _alignmentRectifing; }
        }

        #endregion
        
        #region Common component fields
        float OwnerRef.GetScale() { return _scale; }
        void OwnerRef.SetScale(float scale) { _scale = scale; }
        float AttachmentData.GetFactor() { return _factor; }
        void AttachmentData.SetFactor(float factor) { _factor = factor; }
        float AttachmentData.GetCameraShake() { return _cameraShake; }
        float AttachmentData.GetRofTokenSpent() { return _rofTokenSpent; }
        float AttachmentData.GetRotationCost() { return _rotationCost; }
        bool ChunkState.isEnemy { get { return _isEnemy; } }

        int ChunkState.machineId { get { return _machineId; } }
        bool ChunkState.ownedByAi { get { return _ownedByAi; } }
        int ChunkState.ownerId { get { return _ownerId; } }
        int ChunkState.ownerTeam { get { return _ownerTeam; } }
        bool ChunkState.weaponOwnedByMe { get { return _weaponOwnedByMe; } }
        int ChunkState.GetSlotIndex() { return _machineId; }
        bool ChunkState.IsSelected() { return _weaponOwnedByMe; }
        ItemDescriptor ActorInput.itemDescriptor { get{ return _itemDescriptor; } }
        Rigidbody IRigidbodyHolder.rb { get { return _rigidbody; } }
        Vector3 AnimationComponent.machineSize { get { return _machineSize; } }
        Vector3 AnimationComponent.machineCenter { get { return _machineCenter; } }
        Dispatcher<ActivationEvent, int> ActivationEvent.activate { get { return _activate; } }
        /// <summary>
        /// Returns the destroyed flag: true after OnDisable, and false after OnEnable or before
        /// either has run.
        /// </summary>
        bool ActorIdentity.IsSet() { return _isDestroyed; }
        DispatcherOnChange<bool> ActorIdentity.OnSetChanged() { return _weaponEnabled; }
        Dispatcher<CooldownEvents, int> CooldownEvents.startCooldown { get { return _startCooldown; } }
        Dispatcher<CooldownEvents, ItemCategory> CooldownEvents.resetCooldown { get { return _resetCooldown; } }
        Dispatcher<CooldownEvents, ItemCategory> CooldownEvents.notEnoughPower { get { return _notEnoughPower; } }
        Dispatcher<CooldownEvents, ItemCategory> CooldownEvents.cooldownStillActive { get { return _cooldownStillActive; } }
        float ViewState.timer { get { return _timer; } set { _timer = value; } }
        float ViewState.GetMaxRange() { return _maxRange; }
        float ViewState.GetPlacementRange() { return _placementRange; }
        #endregion

        private void Awake()
        {
            // The other dispatchers take this component as their argument, but this one takes the
            // GameObject's instance ID.
            _weaponEnabled = new DispatcherOnChange<bool>(gameObject.GetInstanceID());
            _startCooldown = new Dispatcher<CooldownEvents, int>(this);
            _resetCooldown = new Dispatcher<CooldownEvents, ItemCategory>(this);
            _notEnoughPower = new Dispatcher<CooldownEvents, ItemCategory>(this);
            _cooldownStillActive = new Dispatcher<CooldownEvents, ItemCategory>(this);
            _activate = new Dispatcher<ActivationEvent, int>(this);
            _activationConfirmed = new Dispatcher<StatsState, int>(this);
            _eventsInitialised = true;
        }

        private void OnEnable()
        {
            // Re-enabling clears the destroyed flag and raises weaponEnabled to true, and
            // OnDisable mirrors it. Deactivating the GameObject is therefore what marks a module
            // as destroyed and its weapon as disabled.
            if (_eventsInitialised)
            {
                _isDestroyed = false;
                _weaponEnabled.value = true;
            }
        }

        private void OnDisable()
        {
            if (_eventsInitialised)
            {
                _isDestroyed = true;
                _weaponEnabled.value = false;
            }
        }

        /// <summary>
        /// Stores all six values as given and derives none from another; until this runs,
        /// ChunkState reads zero and false.
        /// </summary>
        internal void SetOwner(int ownerId, int ownerTeam, int machineId, bool weaponOwnedByMe, bool isEnemy, bool ownedByAi)
        {
            _ownerId = ownerId;
            _ownerTeam = ownerTeam;
            _machineId = machineId;
            _weaponOwnedByMe = weaponOwnedByMe;
            _isEnemy = isEnemy;
            _ownedByAi = ownedByAi;
        }

        public void SetModuleDescriptor(ItemDescriptor itemDescriptor)
        {
            _itemDescriptor = itemDescriptor;
        }

        public void SetMachineRigidBody(Rigidbody rigidbody)
        {
            _rigidbody = rigidbody;
        }

        /// <summary>
        /// Stored unchanged for AnimationComponent readers, and both stay Vector3.zero until this
        /// is called.
        /// </summary>
        public void SetMachineDimensionData(Vector3 machineSize, Vector3 machineCenter)
        {
            _machineSize = machineSize;
            _machineCenter = machineCenter;
        }

        /// <summary>
        /// Public rather than an explicit interface member, unlike the other dispatchers; it is
        /// created in Awake and null before it.
        /// </summary>
        public Dispatcher<StatsState, int> activationConfirmed
        {
            get { return _activationConfirmed; }
        }
    }
}
