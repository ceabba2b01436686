/*
 * Marks a movement part destroyed when its GameObject is disabled and restored when it is
 * re-enabled, and announces each change through a dispatcher that carries the GameObject's
 * instance ID, so listeners read IsDestroyed for the new state. Awake creates the dispatcher, and
 * Start caches the parent's Rigidbody and turns the notifications on. The class also stores
 * off-screen and in-range flags, which are written through one pair of properties and read through
 * another.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Movement
{
    class BaseMovementPartComponentImplementor : MonoBehaviour, IPartDestroyable, IMovementPartBehaviour, IRigidbodyHolder, ISimulationPart
    {
        bool IPartDestroyable.IsDestroyed()
        {
            return _destroyed;
        }

        Dispatcher<IPartDestroyable, int> IPartDestroyable.GetPartDestroyedDispatcher()
        {
            return _onPartDestroyed;
        }

        Rigidbody IRigidbodyHolder.rb
        {
            get
            {
                return _rigidbody;
            }
        }

        public bool isOffScreen
        {
            get
            {
                return _isOffScreen;
            }
            set
            {
                _isOffScreen = value;
            }
        }

        public bool isInRange
        {
            get
            {
                return _isInRange;
            }
            set
            {
                _isInRange = value;
            }
        }

        public bool offScreen
        {
            get
            {
                return _isOffScreen;
            }
        }

        public bool inRange
        {
            get
            {
                return _isInRange;
            }
        }

        void Awake()
        {
            _onPartDestroyed = new Dispatcher<IPartDestroyable, int>(this);
        }

        void Start()
        {
            // Unity calls OnEnable before Start on first activation, so this flag stops that first
            // enable from being dispatched as a restore.
            _initialised = true;
            // A part with no parent leaves rb null.
            if (transform.parent != null == true)
            {
                _rigidbody = transform.parent.GetComponent<Rigidbody>();
            }
        }

        void OnEnable()
        {
            if (_initialised == true)
            {
                _destroyed = false;
                int num = gameObject.GetInstanceID();
                _onPartDestroyed.Dispatch(ref num);
            }
        }

        void OnDisable()
        {
            if (_initialised == true)
            {
                _destroyed = true;
                int num = gameObject.GetInstanceID();
                _onPartDestroyed.Dispatch(ref num);
            }
        }

        bool _destroyed;

        bool _initialised;

        Rigidbody _rigidbody;

        Dispatcher<IPartDestroyable, int> _onPartDestroyed;

        bool _isOffScreen;

        /// <summary>
        /// Parts count as in range until something sets isInRange to false, while off-screen starts
        /// false.
        /// </summary>
        bool _isInRange = true;
    }
}
