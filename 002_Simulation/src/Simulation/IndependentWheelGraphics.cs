/*
 * Drives a machine's visual wheel on each physics step. It measures how far the wheel moved along
 * the body's forward axis, then gets a steer angle from the wheel's own steer input, or from the
 * body's change in yaw for remote players and for a missing CubeWheel. It then raycasts down to
 * set ride height, turns the steering node and spins the wheel mesh. The wheel collider must call
 * SetWheelColliderInfo to supply radius and suspension travel. Start finds the owning rigidbody,
 * input and CubeWheel and attaches the suspension helpers, and speed, previous speed and previous
 * rotation carry over between steps.
 */
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	internal sealed class IndependentWheelGraphics:MonoBehaviour,IWheelView,IWheelColliderListener
	{
		/// <summary>
		/// Per-step factors for spinning a wheel that is off the ground: with no throttle the spin
		/// falls to 97% of the last step's, and with throttle it grows by 4%, e.g. 0.5 becomes
		/// 0.52.
		/// </summary>
		private const float WHEEL_SLOW_DOWN_RATE = 0.97f;
		private const float WHEEL_SPEED_UP_RATE = 1.04f;

		// Set via inspector
		public Transform wheelToRotate;

		public Transform wheelVerticalPosition;
		public Transform lowerSuspensionArmLook;
		public Transform lowerSuspensionStretchTarget;
		public Transform upperSuspensionArmLook;
		public Transform upperSuspensionArmWheelSide;
		public Transform steeringNode;
		public Transform baseRotation;

		public Vector3 rotationAxis = Vector3.forward;

		// Transform component caching
		private Transform T;

		// Raycast wheel data
		private float _distanceToGround;
		private int _raycastLayer;

		private float _radius;
		/// <summary>
		/// Starts at 1 so the spin step has a usable value even if no radius is ever set; Start
		/// replaces it with 1/(2πr) only when the radius is positive.
		/// </summary>
		private float _invCircumfrence = 1f;
		/// <summary>
		/// Radius plus scaled suspension travel once set; the downward raycast is this plus one
		/// more radius long.
		/// </summary>
		private float _fullSuspensionDistance = 0.32f;

		private float _rpm;

		private WheelHit _wheelHit;
		private RaycastHit _raycastHit;

		private Vector3 _prevPos;
		private float _speed;
		private float _prevSpeed;
		private Quaternion _prevRotation;
		private float _steerAngle;
		private float _maxSteeringAngle;
		private float _steerScale = 10.0f;
		private float _maxRPM;
		private float _wheelForwardOffset;

		// Player data
		private CubeWheel _cubeWheel;
		private Transform _rbTransform;
		private Rigidbody _rigidBody;
		private InputState _inputWrapper;
		private int _owner;
		private bool _destroyed;
		private bool _oppositeDrivingSeat;
		private bool _reversing;

		// Injected
		[Inject]
		internal RigidbodyLocator rigidbodyContainer { private get; set; }

		[Inject]
		internal TargetRegistry machineRootContainer { private get; set; }

		// GFX wheels implement IWheelColliderListener so the wheel collider has enough info to position them
		void IWheelColliderListener.SetWheelColliderInfo(WheelColliderData wheelData)
		{
			// Collider sizes are in local units, so they are scaled by the wheel object's x scale,
			// e.g. radius 0.5 at scale 2 gives 1.0.
			float scale = wheelData.wheelObj.lossyScale.x;
			float suspensionDistance = wheelData.suspensionDistance * scale;

			_radius = wheelData.radius * scale;

			_fullSuspensionDistance = _radius + suspensionDistance;

			// Offset of the visual wheel from the collider along the collider's up axis; each step
			// reapplies it along this wheel's up axis.
			_wheelForwardOffset = Vector3.Dot(wheelVerticalPosition.position - wheelData.wheelColliderTransform.position, wheelData.wheelColliderTransform.up);
		}

		void IWheelColliderListener.WheelColliderActivated()
		{
			// Nothing to do
		}

		private void Awake()
		{
			T = transform;
		}

		private void Start()
		{
			// Cache references
			GameObject myRoot = ObjectUtilities.GetRootObject(transform);
			int ownerId = machineRootContainer.GetId(TargetType.Player, myRoot);

			_rigidBody = rigidbodyContainer.GetRigidbody(TargetType.Player, ownerId);
			_rbTransform = _rigidBody.transform;
			_prevPos = T.position;

			_inputWrapper = _rbTransform.GetComponent<InputState>();
			_cubeWheel = GetComponent<CubeWheel>();
			if(_cubeWheel != null)
			{
				_maxSteeringAngle = _cubeWheel.maxSteeringAngle;
				_maxRPM = _cubeWheel.maxRPM;
			}

			// Need to work out if we are in the driving seat on the left or right.
			_oppositeDrivingSeat = Vector3.Dot(transform.up, _rbTransform.right) < 0.0f;

			_raycastLayer = LayerMasks.ArmorConnectorMask;

			// Add necessary scripts to wheel GFX
			SuspensionLookAt newLook = null;

			if(upperSuspensionArmWheelSide != null && upperSuspensionArmLook != null)
			{
				newLook = upperSuspensionArmWheelSide.gameObject.AddComponent<SuspensionLookAt>();
				newLook.InitialiseLook(upperSuspensionArmLook, baseRotation, false);
			}

			if(upperSuspensionArmLook != null && wheelVerticalPosition != null)
			{
				newLook = upperSuspensionArmLook.gameObject.AddComponent<SuspensionLookAt>();
				newLook.InitialiseLook(wheelVerticalPosition, baseRotation, false);
			}

			if(lowerSuspensionArmLook != null)
			{
				if(wheelVerticalPosition != null)
				{
					newLook = lowerSuspensionArmLook.gameObject.AddComponent<SuspensionLookAt>();
					newLook.InitialiseLook(wheelVerticalPosition, baseRotation, true);
				}

				SuspensionStretch stretcher = lowerSuspensionArmLook.gameObject.AddComponent<SuspensionStretch>();

				stretcher.InitialiseStretch(lowerSuspensionStretchTarget);
			}

			// Guards the division; with a zero radius the inverse circumference stays at 1.
			if(_radius > 0.0f)
			{
				_invCircumfrence = 1.0f / (_radius * (Mathf.PI * 2));
			}
		}

		private void FixedUpdate()
		{
			if(_destroyed || _rbTransform == null)
			{
				return;
			}

			// Order matters: UpdateSpeed sets _reversing, which the velocity-based steering reads,
			// and _speed, which UpdateWheelGFX may replace before spinning the wheel.
			UpdateSpeed();
			UpdateRotation();
			UpdateWheelGFX();
		}

		private void UpdateRotation()
		{
			if(_cubeWheel == null || _cubeWheel.isRemotePlayer)
			{
				UpdateVelocityBasedRotation();
			}
			else
			{
				UpdateWheelBasedRotation();
			}
		}

		private void UpdateWheelBasedRotation()
		{
			_steerAngle = Mathf.Clamp(_cubeWheel.steerAngle, -_maxSteeringAngle, _maxSteeringAngle);
		}

		private void UpdateVelocityBasedRotation()
		{
			// Velocity based approximation to rotate wheel joints. This method works in all
			// circumstances, and therefore is used for remote players

			Quaternion currentRotation = _rbTransform.rotation;
			Quaternion deltaRotation = currentRotation * Quaternion.Inverse(_prevRotation);

			_steerAngle = deltaRotation.eulerAngles.y;

			// eulerAngles gives 0 to 360, so values above 180 are moved to the negative side: 350
			// becomes -10.
			if(_steerAngle > 180.0f)
			{
				_steerAngle -= 360.0f;
			}

		    // Wheels whose local z is behind the centre of mass turn the other way when the body
		    // yaws, so their angle is negated.
		    bool bIsRearWheel = (transform.localPosition.z < _rigidBody.centerOfMass.z);

			if(bIsRearWheel)
			{
				_steerAngle = -_steerAngle;
			}

			if(_reversing)
			{
				_steerAngle = -_steerAngle;
			}

			// Yaw per step is small, so it is scaled by 10 before clamping: 1.5 degrees of turn
			// becomes 15, capped at the wheel's maximum steering angle.
			_steerAngle = Mathf.Clamp(_steerAngle * _steerScale, -_maxSteeringAngle, _maxSteeringAngle);
			_prevRotation = currentRotation;
		}

		private void UpdateSpeed()
		{
			Vector3 currentPosition = T.position;
			Vector3 movementStep = currentPosition - _prevPos;

			// This is distance per fixed step along the body's forward axis, not a per-second
			// speed; a negative value marks reversing.
			_speed = Vector3.Dot(movementStep, _rbTransform.forward);

			_reversing = _speed < 0.0f;

			// Wheels mounted on the opposite side face the other way, so the sign of their spin is
			// flipped.
			if(_oppositeDrivingSeat)
			{
				_speed = -_speed;
			}

			_prevPos = currentPosition;
		}

		private void UpdateWheelGFX()
		{
			// Raycast to get wheel ride height
			bool hasCollided = Physics.Raycast(T.position, -Vector3.up, out _raycastHit, (_fullSuspensionDistance + _radius), _raycastLayer);

			if(hasCollided)
			{
				_distanceToGround = _raycastHit.distance;
			}
			else
			{
				_distanceToGround = _fullSuspensionDistance;
			}

			// A miss uses the full suspension distance, and a hit can't push the wheel past that
			// range.
			float suspensionDistance = Mathf.Clamp(_distanceToGround, 0.0f, _fullSuspensionDistance);

			if(wheelVerticalPosition != null)
			{
				// Can't use wheel collider directly as they don't vertically move with the suspension movement.
				Vector3 newWheelPos = T.position + T.up * _wheelForwardOffset - ((suspensionDistance - _radius) * _rbTransform.up);

				wheelVerticalPosition.position = newWheelPos;
			}

			if(steeringNode != null)
			{
				steeringNode.localRotation = Quaternion.AngleAxis(_steerAngle, Vector3.up);
			}

			if(wheelToRotate != null)
			{
				// Only a wheel with no ground under it is driven by input; a grounded wheel spins
				// at its measured speed.
				if(!hasCollided)
				{
					// Wheelspin control
					if(_inputWrapper.forwardAxis != 0.0f)
					{
						// The 0.01 floor lets a stopped wheel start spinning, since 0 × 1.04 stays
						// 0.
						float accelWheelSpeed = Mathf.Max(Mathf.Abs(_prevSpeed) * WHEEL_SPEED_UP_RATE, 0.01f);

						// Prevent wheel-speeds over the maximum RPM
						float wheelSpeedLimit = _maxRPM * _radius;

						// When the grown speed reaches _maxRPM × radius, _speed keeps its measured
						// value for this step.
						if(accelWheelSpeed < wheelSpeedLimit)
						{
							// Spin direction comes from the wheel's right axis against the body's
							// forward axis, times the sign of the throttle.
							float sign = Mathf.Sign(Vector3.Dot(T.right, _rbTransform.forward) * _inputWrapper.forwardAxis);
							_speed = accelWheelSpeed * sign;
						}
					}
					else
					{
						float deceleratedWheelSpeed = _prevSpeed * WHEEL_SLOW_DOWN_RATE;

						// Decay is used only if it is faster than the measured speed, so a wheel
						// that is really moving isn't held back.
						if(Mathf.Abs(deceleratedWheelSpeed) > Mathf.Abs(_speed))
						{
							_speed = deceleratedWheelSpeed;
						}
					}
				}

				// _rpm holds revolutions for this step: speed divided by circumference, e.g. 0.1
				// with radius 0.5 gives about 0.032, or 11.5 degrees of rotation.
				_rpm = (_speed * _invCircumfrence);
				// The final, possibly replaced, speed is kept so that growth and decay compound
				// across steps.
				_prevSpeed = _speed;

				wheelToRotate.Rotate(rotationAxis, _rpm * 360.0f, Space.Self);
			}
		}
	}
}
