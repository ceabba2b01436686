/*
 * Holds the tuning for one ski and sets up its physics wheel. The wheel info arrives through
 * SetWheelColliderInfo and has to be stored before WheelColliderActivated runs. Activation binds
 * that collider to the WheelController created in Awake, then sets its starting torque, suspension
 * spring and friction.
 */
using UnityEngine;

namespace Simulation
{
	internal sealed class CubeSki : MonoBehaviour, IWheelColliderListener
	{
		public UnityEngine.WheelCollider wheelCollider;
		public float maxSteerAngle;
		public float steerDegreesPerSec;
		public SkiForces lightForces;
		public SkiForces heavyForces;
		public WheelFriction friction;

		public float lightMass = 100f;
		public float heavyMass = 1000f;

		/// <summary>
		/// Stored here and read only on activation, so the info has to be set before the collider
		/// is activated.
		/// </summary>
		private WheelColliderData _wheelData;
		public UnityEngine.Transform CachedTransform { get; private set; }

		internal WheelController PhysicsState { get; private set; }

		internal bool backOfMachine { get; set; }

		private void Awake()
		{ 
			PhysicsState = new WheelController();
			CachedTransform = GetComponent<UnityEngine.Transform>();
		}

		void IWheelColliderListener.SetWheelColliderInfo(WheelColliderData info)
		{ 
			_wheelData = info;
		}

		void IWheelColliderListener.WheelColliderActivated()
		{ 
			// Every setting below goes to this bound collider through the controller.
			PhysicsState.wheelCollider = _wheelData.wheelCollider;
			// Zero out wheelcolliders by default!
			PhysicsState.wheelCollider.brakeTorque = 0.0f;
			PhysicsState.wheelCollider.motorTorque = 0.0f;

			// A targetPosition of 0.5 keeps the wheel at rest at the middle of its suspension
			// travel.
			PhysicsState.wheelCollider.suspensionSpring = new UnityEngine.JointSpring
			{
				spring = 1000,
				damper = 100,
				targetPosition = 0.5f
			};

			var forwardFriction = friction.arux(1f, 0f);
			var sidewaysFriction = friction.aruy(1f, 0f);

			PhysicsState.SetFriction(forwardFriction, sidewaysFriction);
		}
	}
}
