using UnityEngine;

namespace Simulation
{
	internal sealed class CubeLeg : MonoBehaviour
	{
		public sealed class LegGraphics
		{
			public bool canStep = true;
			public bool isStepping;
			public bool isRetracted;
			public bool isSliding;
			public bool isCrouching;
			public bool isJumping;
			public bool isEnabled = true;
			public bool isSuppressed;
			public bool isVisible = true;
			public int stepGroup;
			public int stepPhase;
			public float stepTime;
			public float stepDuration;
			public Vector3 localStartPosition;
			public Vector3 targetPosition;

			public float GetStepProgress()
			{
				if (stepDuration <= 0f)
					return 1f;
				return Mathf.Clamp01(stepTime / stepDuration);
			}
		}

		public sealed class LegData
		{
			public Vector3 idealFootPosition;
			public Vector3 footNormalDirection = Vector3.up;
			public bool isBackLeg;
			public bool isReady;
			public bool isLocked;
			public bool isGrounded;
			public float speed;
			public float startValue;
			public float timer;
			public CubeFace facing = CubeFace.Down;

			public void SetFacingDirection(CubeFace face)
			{
				facing = face;
			}

			public bool IsGrounded()
			{
				return isGrounded;
			}

			public bool IsTimerRunning()
			{
				return timer > 0f;
			}
		}

		public sealed class LegMovement
		{
			public Rigidbody body;

			public float GetSpeed()
			{
				return body != null ? body.velocity.magnitude : 0f;
			}
		}

		public float animationHeight = 0.5f;
		public float animationTimeFastStep = 0.1f;
		public float animationTimeSlowStep = 0.3f;
		public AnimationCurve footHeightCurve;
		public AnimationCurve footMovementCurve;
		public float lightLegMass;
		public float heavyLegMass;
		public LegMovementData lightLegMovement;
		public LegMovementData heavyLegMovement;
		public float validLegRadius = 1f;
		public Vector3 retractedPosition;
		public int tier;
		public Behaviour ik;

		public readonly LegGraphics legGraphics = new LegGraphics();
		public readonly LegData legData = new LegData();
		public readonly LegMovement movement = new LegMovement();

		public Transform T;
		public Vector3 position;
		public Vector3 forward;
		public Vector3 up;
		public Vector3 footPosition;
		public Vector3 exactFootPosition;
		public bool isHidden;
		public bool wasHidden;

		public void UpdateCachedValues()
		{
			T = transform;
			position = T.position;
			forward = T.forward;
			up = T.up;
		}
	}
}
