/*
 * Keeps the drive state of a tracked vehicle as plain fields that other systems read and write
 * through the many interfaces listed below; no method here computes movement. Initialise must run
 * first, since Body and machineControl return whatever it stored and stay null before it. LevelUp
 * does not apply the level data; it only raises updateRequired, and nothing in this class lowers
 * it again. The off-screen and in-range flags each back two properties, one writable and one
 * read-only, so a write through isOffScreen or isInRange is seen at once through offScreen or
 * inRange.
 */
using UnityEngine;

namespace Simulation.Hardware.Movement.TankTracks
{
	/// <summary>
	/// One component serves every listed interface, so all of them see the same field values, and a
	/// change made through one interface shows through every other.
	/// </summary>
	internal class TankTrackManagerComponentImplementor : MonoBehaviour, VisibilityComponent, ITrackMovementState, ITrackTorqueSource, ITrackTurnSource, IStoppable, IMovementDirection, ISpeedLimited, ITrackStateReporter, ITrackMassLimits, ITrackScreenVisibility, ISteeringLimits, ITurnRateLimited, ITrackCount, ITrackCarryMass, ITrackMassRatio, ITrackLevelReceiver, IMovementPartBehaviour, IPowerSource, IRigidbodyHolder, ISimulationPart
	{
		private Rigidbody _rb;

		private InputState _machineControl;

		/// <summary>
		/// Shared by isOffScreen, which can write it, and offScreen, which only reads it.
		/// </summary>
		private bool _offScreen;

		/// <summary>
		/// Shared by isInRange, which can write it, and inRange, which only reads it.
		/// </summary>
		private bool _inRange;

		private bool _stopped;

		private bool _movingBackwards;

		private float _maxSpeed;

		private float _acceleration;

		private float _turnAcceleration;

		private float _maxTurnRateMoving;

		private float _maxTurnRateStopped;

		/// <summary>
		/// Raised by LevelUp; no code in this class clears it, so it stays true until someone sets
		/// it false through the property.
		/// </summary>
		private bool _updateRequired;

		private bool _inputActive;

		private int _groundedTracks;

		private Vector3 _desiredTorque;

		private Vector3 _fastSideTorque;

		private bool _customAngleUsed;

		private float _angleToStraight;

		private float _forwardInput;

		private float _strafingInput;

		private float _turningInput;

		private bool _turning;

		private float _maxCarryMass;

		private float _avgMassRatioLowerCap;

		private float _currentMassRatio;

		/// <summary>
		/// Later calls replace both stored references.
		/// </summary>
		public void Initialise(Rigidbody rigidbody, InputState machineControl)
		{
			_rb = rigidbody;
			_machineControl = machineControl;
		}

		/// <summary>
		/// levelData is not read, and repeated calls just leave the flag true.
		/// </summary>
		public void LevelUp(OverclockerLevelData levelData)
		{
			updateRequired = true;
		}

		Rigidbody IRigidbodyHolder.rb { get { return _rb; } }

		public Rigidbody Body
		{
			get
			{
				return _rb;
			}
		}

		public InputState machineControl
		{
			get
			{
				return _machineControl;
			}
		}

		public bool stopped
		{
			get
			{
				return _stopped;
			}
			set
			{
				_stopped = value;
			}
		}

		public bool movingBackwards
		{
			get
			{
				return _movingBackwards;
			}
			set
			{
				_movingBackwards = value;
			}
		}

		public float maxSpeed
		{
			get
			{
				return _maxSpeed;
			}
			set
			{
				_maxSpeed = value;
			}
		}

		public float acceleration
		{
			get
			{
				return _acceleration;
			}
			set
			{
				_acceleration = value;
			}
		}

		public float turnAcceleration
		{
			get
			{
				return _turnAcceleration;
			}
			set
			{
				_turnAcceleration = value;
			}
		}

		public float maxTurnRateMoving
		{
			get
			{
				return _maxTurnRateMoving;
			}
			set
			{
				_maxTurnRateMoving = value;
			}
		}

		public float maxTurnRateStopped
		{
			get
			{
				return _maxTurnRateStopped;
			}
			set
			{
				_maxTurnRateStopped = value;
			}
		}

		public bool updateRequired
		{
			get
			{
				return _updateRequired;
			}
			set
			{
				_updateRequired = value;
			}
		}

		public bool IsInputActive()
		{
			return _inputActive;
		}

		public void SetInputActive(bool p0)
		{
			_inputActive = p0;
		}

		/// <summary>
		/// Stored as given with no range check, so a negative count is kept as is.
		/// </summary>
		public int groundedTracks
		{
			get
			{
				return _groundedTracks;
			}
			set
			{
				_groundedTracks = value;
			}
		}

		public Vector3 desiredTorque
		{
			get
			{
				return _desiredTorque;
			}
			set
			{
				_desiredTorque = value;
			}
		}

		public Vector3 fastSideTorque
		{
			get
			{
				return _fastSideTorque;
			}
			set
			{
				_fastSideTorque = value;
			}
		}

		public bool customAngleUsed
		{
			get
			{
				return _customAngleUsed;
			}
			set
			{
				_customAngleUsed = value;
			}
		}

		public float angleToStraight
		{
			get
			{
				return _angleToStraight;
			}
			set
			{
				_angleToStraight = value;
			}
		}

		public float forwardInput
		{
			get
			{
				return _forwardInput;
			}
			set
			{
				_forwardInput = value;
			}
		}

		public float strafingInput
		{
			get
			{
				return _strafingInput;
			}
			set
			{
				_strafingInput = value;
			}
		}

		public float turningInput
		{
			get
			{
				return _turningInput;
			}
			set
			{
				_turningInput = value;
			}
		}

		public bool turning
		{
			get
			{
				return _turning;
			}
			set
			{
				_turning = value;
			}
		}

		public bool isOffScreen
		{
			get
			{
				return _offScreen;
			}
			set
			{
				_offScreen = value;
			}
		}

		public bool isInRange
		{
			get
			{
				return _inRange;
			}
			set
			{
				_inRange = value;
			}
		}

		public bool offScreen
		{
			get
			{
				return _offScreen;
			}
		}

		public bool inRange
		{
			get
			{
				return _inRange;
			}
		}

		public float maxCarryMass
		{
			get
			{
				return _maxCarryMass;
			}
			set
			{
				_maxCarryMass = value;
			}
		}

		public float avgMassRatioLowerCap
		{
			get
			{
				return _avgMassRatioLowerCap;
			}
			set
			{
				_avgMassRatioLowerCap = value;
			}
		}

		public float currentMassRatio
		{
			get
			{
				return _currentMassRatio;
			}
			set
			{
				_currentMassRatio = value;
			}
		}
	}
}
