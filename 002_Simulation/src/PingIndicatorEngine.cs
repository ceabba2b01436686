/*
 * Shows off-screen arrows for pings made by other players. After injection, a ping listener builds
 * an indicator, lights the child that matches the ping type, and stores the indicator and its
 * target in ring buffers. The size of those buffers comes from the CooldownTimer component, which
 * also tracks each indicator's expiry. Each frame, Tick checks whether each target lies outside
 * the main camera's view and, if so, places its indicator on a ring around the screen centre,
 * pointing toward the target.
 */
using System;
using Simulation;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class PingIndicatorEngine : IEngine, IInjectionListener, ITickable
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.PingSource.AddPingListener(delegate(GameObject target, PingType pingType, int playerId)
		{
			// Pings whose player id equals the local player's id create no indicator.
			if (playerId != this.Targeting.GetLocalPlayerId())
			{
				GameObject indicator = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517134585));
				indicator.transform.GetChild((int)pingType).gameObject.SetActive(true);
				indicator.SetActive(false);
				// When the buffer wraps, the previous indicator in this slot loses its expiry
				// timer and is destroyed before it is replaced.
				if (this._indicators[this._nextIndex] != null)
				{
					this._timer.RemoveExpiryTimer(this._indicators[this._nextIndex]);
					UnityEngine.Object.Destroy(this._indicators[this._nextIndex]);
					this._targets[this._nextIndex] = null;
				}
				this._indicators[this._nextIndex] = indicator;
				this._targets[this._nextIndex] = target;
				this._pingTypes[this._nextIndex] = pingType;
				this._timer.AddExpiryTimer(this._indicators[this._nextIndex], Time.time);
				this._nextIndex++;
				// Wraps the write index; for example, with a stack count of 3 the slots fill in
				// the order 0, 1, 2, 0 and so on.
				if (this._nextIndex == this._timer.GetMaxStackCount())
				{
					this._nextIndex = 0;
				}
			}
		});
	}

	[Inject]
	private PingEventSource PingSource
	{
		get
		{
			return this._pingSource;
		}
		set
		{
			this._pingSource = value;
		}
	}

	[Inject]
	private IGameObjectFactory GameObjectFactory
	{
		get
		{
			return this._gameObjectFactory;
		}
		set
		{
			this._gameObjectFactory = value;
		}
	}

	[Inject]
	private TargetingService Targeting
	{
		get
		{
			return this._targeting;
		}
		set
		{
			this._targeting = value;
		}
	}

	public Type[] AcceptedComponents()
	{
		return new Type[]
		{
			typeof(CooldownTimer),
			typeof(PingIndicatorComponent)
		};
	}

	public void Add(IComponent component)
	{
		if (component is CooldownTimer)
		{
			this._timer = (component as CooldownTimer);
			this._indicators = new GameObject[this._timer.GetMaxStackCount()];
			this._targets = new GameObject[this._timer.GetMaxStackCount()];
			this._pingTypes = new PingType[this._timer.GetMaxStackCount()];
		}
	}

	public void Remove(IComponent component)
	{
		if (component is CooldownTimer)
		{
			this._timer = null;
		}
	}

	public void Tick(float deltaTime)
	{
		for (int i = 0; i < this._indicators.Length; i++)
		{
			if (this._indicators[i] != null && this._targets[i] != null)
			{
				Camera main = Camera.main;
				Vector3 toTarget = this._targets[i].transform.position - main.transform.position;
				// Converts the direction into camera space, where +z is forward, +x is right and
				// +y is up.
				toTarget = main.transform.InverseTransformDirection(toTarget);
				Vector3 horizontal = new Vector3(toTarget.x, 0f, toTarget.z);
				Vector3 vertical = new Vector3(0f, toTarget.y, toTarget.z);
				Vector3 screenPlane = new Vector3(toTarget.x, toTarget.y, 0f);
				float verticalFovRad = main.fieldOfView * 0.017453292f;
				// Derives the horizontal FOV from the vertical FOV and the aspect ratio; for
				// example, 60° at 16:9 gives 2·atan(tan 30°·1.778) ≈ 91.5°.
				float horizontalFovRad = 2f * Mathf.Atan(Mathf.Tan(verticalFovRad / 2f) * main.aspect);
				float horizontalFov = 57.29578f * horizontalFovRad;
				float horizontalAngle = Vector3.Angle(Vector3.forward, horizontal);
				float verticalAngle = Vector3.Angle(Vector3.forward, vertical);
				// A target beyond either half-angle counts as off screen and gets a visible
				// indicator.
				if (horizontalAngle > horizontalFov / 2f || verticalAngle > main.fieldOfView / 2f)
				{
					this._indicators[i].SetActive(true);
					float angle = Vector3.Angle(Vector3.up, screenPlane);
					float side = Vector3.Dot(Vector3.right, screenPlane);
					if (horizontalAngle > angle)
					{
						angle = horizontalAngle;
					}
					if (side > 0f)
					{
						// Targets on the right get a negative angle, because a positive Z rotation
						// turns Vector3.up counterclockwise toward the left.
						angle = -angle;
					}
					float clampedAngle = angle;
					float radiusScale = 1.3f;
					Vector3 position = Vector3.zero;
					if (radiusScale <= 1f)
					{
						position = Vector3.zero + Quaternion.Euler(0f, 0f, angle) * (Vector3.up * (float)(Screen.height / 2) * radiusScale);
					}
					else
					{
						if (Mathf.Abs(clampedAngle) > 90f)
						{
							// Angles past 90° are mirrored, so 120° becomes 60° and the cosine
							// below stays positive.
							clampedAngle = 90f - (Mathf.Abs(angle) - 90f);
						}
						// Projects the indicator onto the top or bottom screen edge, capped at 1.3
						// half-heights; for a height of 1080, 30° gives 540/0.866 ≈ 623.5, while
						// 60° gives 1080, which is capped to 702.
						float radius = (float)(Screen.height / 2) / Mathf.Cos(0.017453292f * Mathf.Abs(clampedAngle));
						if (radius > (float)(Screen.height / 2) * radiusScale)
						{
							radius = (float)(Screen.height / 2) * radiusScale;
						}
						position = Vector3.zero + Quaternion.Euler(0f, 0f, angle) * (Vector3.up * (radius - 22f));
					}
					// Child 2 of the active ping-type child is rotated so that it points along the
					// angle toward the target.
					this._indicators[i].transform.GetChild((int)this._pingTypes[i]).GetChild(2).localRotation = Quaternion.Euler(0f, 0f, -(180f - angle));
					this._indicators[i].transform.localPosition = position;
				}
				else
				{
					this._indicators[i].SetActive(false);
				}
			}
		}
	}

	private CooldownTimer _timer;

	private GameObject[] _indicators;

	private PingType[] _pingTypes;

	private GameObject[] _targets;

	private int _nextIndex;

	private PingEventSource _pingSource;

	private IGameObjectFactory _gameObjectFactory;

	private TargetingService _targeting;
}
