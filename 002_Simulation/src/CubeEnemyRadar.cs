/*
 * Radar cube that, every 32nd frame, scans live players for opponents of its owner within a
 * horizontal radius, tracks which are in range, and picks the nearest unjammed one as its target.
 * Entries into and exits from the tracked set are reported through the mediator, and invisible
 * players are kept out of that set until they become visible again. Each frame the dish turns
 * toward the target, or spins idly, and range indicators light up, unless the radar is marked off
 * screen. Start resolves the owner's ids and team before any reporting, and OnEnable and OnDisable
 * register and unregister the radar with the mediator.
 */
using System.Collections.Generic;
using Fabric;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class CubeEnemyRadar : MonoBehaviour, IRadarSensor, IPowerSource
{
    [Inject] internal TargetRegistry machineRootContainer { private get; set; }
    [Inject] internal RigidbodyLocator rigidbodyDataContainer { private get; set; }
    [Inject] internal TargetingService playerTeamsContainer { private get; set; }
    [Inject] internal TargetLinkIndex playerMachinesContainer { private get; set; }
    [Inject] internal ActiveTargetChecker livePlayersContainer { private get; set; }
    [Inject] internal EnemyRadarNotifier mediator { private get; set; }
    [Inject] internal TutorialEventHub machineSpawnDispatcher { private get; set; }
    [Inject] internal RadarTracker jammerManager { private get; set; }
    [Inject] internal MachineEventRelay destructionReporter { private get; set; }
    [Inject] internal PlayerCountObserver playerBecomeInvisibleObserver { private get; set; }
    [Inject] internal IntraNamespaceIntObserver playerBecomeVisibleObserver { private get; set; }
	/// <summary>
	/// FindTarget scans only when the counter is above this value, so counting up from 0 a scan
	/// happens on every 32nd call.
	/// </summary>
	private const int CHECK_FOR_NEW_TARGET_EVERY_X_FRAMES = 30;
	public Transform horizTrans;
	public Transform vertTrans;
	public GameObject[] indicators;
	public float rotationSpeed = 1f;
	public float minDishAngle = 300f;
	public float maxDishAngle = 345f;
	public float range = 50f;
	public float antiJammerPower = 3f;
    public int ownerMachineId { get; private set; }
    public int ownerPlayerId { get; private set; }
    public bool isOffScreen { get; set; }
    public bool isInRange { get; set; }
	/// <summary>
	/// Nearest unjammed opponent from the last scan. When it is null the dish spins idly and all
	/// indicators turn off.
	/// </summary>
	private Rigidbody _currentTarget;
	private int _lastTargetCheck;
    private bool _isOnMyTeam;
    private bool _initialized;
	/// <summary>
	/// Players this radar has reported as in range. Entries leave only through UpdatePlayerInRange,
	/// the invisibility handler or OnDisable, and each of these notifies the mediator.
	/// </summary>
	private HashSet<int> _playersInRange = new HashSet<int>();
	/// <summary>
	/// Players marked invisible by the observer; they are never added to _playersInRange while
	/// listed here.
	/// </summary>
	private HashSet<int> _invisiblePlayers = new HashSet<int>();
	/// <summary>
	/// Effective range and anti-jammer power. Start resets both to the base fields, so only a
	/// LevelUp made after Start persists.
	/// </summary>
	private float _range;
	private float _power;
    public float GetRange()
    {
        return _range;
    }
    public float GetPower()
    {
        return _power;
    }
    /// <summary>
    /// Scales the base values: range 50 with radarRange 1.2 gives 60. Repeated calls do not
    /// compound, because each one starts from the base field.
    /// </summary>
    public void LevelUp(OverclockerLevelData data)
    {
        _range = range * data.radarRange;
        _power = antiJammerPower * data.radarPower;
    }

    /// <summary>
    /// Treats the reported id as out of range, so it is dropped from the tracked set, with a
    /// notification, if it was there.
    /// </summary>
    private void HandleOnDestroyed(int id)
    {
        UpdatePlayerInRange(false, id);
    }
    
    /// <summary>
    /// Shared by all radars: each Start takes the next value as its initial counter, which offsets
    /// the scans. The second radar starts at 1 and scans one frame before the first.
    /// </summary>
    private static int _startFrame = 0;
    private void Start()
	{
		_lastTargetCheck = _startFrame;
        _startFrame++;
        _range = range;
        _power = antiJammerPower;
        foreach (GameObject indicator in indicators)
        {
            if (indicator != null)
            {
                indicator.SetActive(false);
            }
        }

        // Resolves identity in a chain: root object to machine id, machine id to player id, player
        // id to team flag. isOpponent and the mediator calls depend on these values.
        GameObject machineRoot = ObjectUtilities.GetRootObject(transform);
        ownerMachineId = machineRootContainer.GetId(TargetType.Player, machineRoot);
        ownerPlayerId = playerMachinesContainer.GetValue(TargetType.Player, ownerMachineId);
        _isOnMyTeam = playerTeamsContainer.IsAlly(TargetType.Player, ownerPlayerId);
        // Unity runs OnEnable before Start, when these ids were not yet set, so the guard skipped
        // registration then; it is done here instead.
        _initialized = true;
        OnEnable();

        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078378), EventAction.PlaySound, null, this.gameObject);
        playerBecomeInvisibleObserver.AddAction(HandleOnPlayerBecomeInvisible);
        playerBecomeVisibleObserver.AddAction(HandleOnPlayerBecomeVisible);
    }

    /// <summary>
    /// Only lifts the block; the player rejoins the tracked set at the next scan if it is still in
    /// range.
    /// </summary>
    private void HandleOnPlayerBecomeVisible(ref int playerId)
    {
        _invisiblePlayers.Remove(playerId);
    }

    /// <summary>
    /// Drops the player from the tracked set at once, with its notification, instead of waiting up
    /// to 32 frames for the next scan.
    /// </summary>
    private void HandleOnPlayerBecomeInvisible(ref int playerId)
    {
        _invisiblePlayers.Add(playerId);
        if (_playersInRange.Contains(playerId))
        {
            mediator.RaiseUpdated(playerId, this);
            _playersInRange.Remove(playerId);
        }
    }

    private void FindTarget()
	{
		if (_lastTargetCheck > CHECK_FOR_NEW_TARGET_EVERY_X_FRAMES)
        {
            IList<int> players = livePlayersContainer.GetLivePlayerIds(TargetType.Player);
            Rigidbody enemyRigidbody = null;
			float num = float.PositiveInfinity;
            Rigidbody previousTarget = _currentTarget;
            _currentTarget = null;
			for (int i = 0; i < players.Count; i++)
            {
				int playerId = players[i];
				// Opponent status is relative to the owner's side, so an enemy-owned radar targets
				// the local player's allies.
				if (isOpponent(playerId))
				{
                    int machineId = playerMachinesContainer.GetSecondaryValue(TargetType.Player, playerId);
                    enemyRigidbody = rigidbodyDataContainer.GetRigidbody(TargetType.Player, machineId);
					if (enemyRigidbody != null)
					{
						Vector3 position = enemyRigidbody.transform.position;
						// Flattening to the dish height makes the test horizontal. With range 50,
						// an enemy 30 units away and 40 units higher counts as 30 away, so it is
						// in range.
						position.y = vertTrans.position.y;
						float sqrMagnitude = (vertTrans.position - position).sqrMagnitude;
						bool flag = sqrMagnitude < _range * _range;
						// Range tracking is updated before the jammer test, so a jammed opponent
						// still counts as in range but cannot become the target.
						UpdatePlayerInRange(flag, playerId);
						if (flag && sqrMagnitude < num && !jammerManager.IsJammerActive(machineId))
						{
							num = sqrMagnitude;
                            _currentTarget = enemyRigidbody;
						}
					}
				}
            }

            // Sounds play only on a target change, and only when IsMe accepts the owner machine
            // id. Losing a target posts two play events; gaining one posts a play event and stops
            // the event Start played.
            if (previousTarget != _currentTarget)
            {
                if (playerTeamsContainer.IsMe(TargetType.Player, ownerMachineId))
                {
                    if (_currentTarget == null)
                    {
                        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078333), EventAction.PlaySound, null, gameObject);
                        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078378), EventAction.PlaySound, null, gameObject);
                    }
                    else
                    {
                        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078292), EventAction.PlaySound, null, gameObject);
                        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078378), EventAction.StopSound, null, gameObject);
                    }
                }
            }
			_lastTargetCheck = 0;
		}
		else
		{
			_lastTargetCheck++;
		}
	}

	/// <summary>
	/// True when the player's ally status differs from the owner's. For an allied radar the
	/// opponents are non-allies; for an enemy radar they are allies.
	/// </summary>
	private bool isOpponent(int playerId)
	{
        return playerTeamsContainer.IsAlly(TargetType.Player, playerId) != _isOnMyTeam;
	}
	
	/// <summary>
	/// A new, visible player in range is recorded after RaiseRemoved. The other branch covers both
	/// leaving range and being invisible, and notifies only for players already recorded.
	/// </summary>
	private void UpdatePlayerInRange(bool playerIsInRange, int playerId)
	{
		if (playerIsInRange && !_playersInRange.Contains(playerId) && !_invisiblePlayers.Contains(playerId))
		{
            mediator.RaiseRemoved(playerId, this);
			_playersInRange.Add(playerId);
		}
		else if (!playerIsInRange || _invisiblePlayers.Contains(playerId))
		{
			if (_playersInRange.Contains(playerId))
			{
                mediator.RaiseUpdated(playerId, this);
				_playersInRange.Remove(playerId);
			}
		}
	}

    /// <summary>
    /// Returns the live set itself, so callers see later changes, and any change they make alters
    /// the radar's tracking.
    /// </summary>
    public HashSet<int> GetPlayersInRangeList()
    {
        return _playersInRange;
    }
	private void RotateDish()
	{
        if (_currentTarget != null)
        {
			// Each axis is aimed separately. The offset is projected onto the plane perpendicular
			// to the transform's forward axis, which Rotate turns around, and the angle from up to
			// that projection, signed by its right component, is the turn needed.
			Vector3 position = _currentTarget.worldCenterOfMass - vertTrans.position;
			float d = Vector3.Dot(position, horizTrans.forward);
			Vector3 from = position - horizTrans.forward * d;
			from.Normalize();
			float num = Vector3.Angle(from, horizTrans.up);
			float num2 = -1f * Mathf.Sign(Vector3.Dot(from, horizTrans.right));
			// Caps the turn at rotationSpeed degrees per second: rotationSpeed 1 at 0.02 s per
			// frame allows 0.02 degrees.
			if (num > rotationSpeed * Time.deltaTime)
			{
				num = rotationSpeed * Time.deltaTime;
			}
			horizTrans.Rotate(new Vector3(0f, 0f, num * num2), Space.Self);
			d = Vector3.Dot(position, vertTrans.forward);
			Vector3 from2 = position - vertTrans.forward * d;
			from2.Normalize();
			num = Vector3.Angle(from2, vertTrans.up);
			num2 = -1f * Mathf.Sign(Vector3.Dot(from2, vertTrans.right));
			if (num > rotationSpeed * Time.deltaTime)
			{
				num = rotationSpeed * Time.deltaTime;
			}
			// Applied only when the resulting local z angle is at most minDishAngle or at least
			// maxDishAngle; with 300 and 345, a step that lands strictly between them is skipped.
			if (num * num2 + vertTrans.localEulerAngles.z <= minDishAngle || num * num2 + vertTrans.localEulerAngles.z >= maxDishAngle)
			{
				vertTrans.Rotate(new Vector3(0f, 0f, num * num2), Space.Self);
			}
		}
		else
		{
			horizTrans.Rotate(new Vector3(0f, 0f, rotationSpeed * Time.deltaTime));
		}
	}

	private void SetIndicators()
	{
		// After FindTarget this is true only when the counter has just reached 31, the call before
		// a scan, so indicators refresh once per cycle.
		if (_lastTargetCheck > CHECK_FOR_NEW_TARGET_EVERY_X_FRAMES)
		{
			if (_currentTarget != null)
			{
				// Uses the full 3D distance to the center of mass, not the flattened distance of
				// the range test.
				float num = Vector3.Distance(_currentTarget.worldCenterOfMass, vertTrans.position);
				// Banded thresholds: with range 50 and 5 indicators the step is 10. At distance
				// 25, indicators 0 to 2 (thresholds 50, 40, 30) are on, and 3 and 4 are off.
				float num2 = _range / indicators.Length;
				for (int i = 0; i < indicators.Length; i++)
				{
					if (num < _range - i * num2)
					{
						if (indicators[i] != null)
						{
							indicators[i].SetActive(true);
						}
					}
					else if (indicators[i] != null)
					{
						indicators[i].SetActive(false);
					}
				}
			}
			else
			{
				foreach (GameObject gameObject in indicators)
				{
					if (gameObject != null)
					{
						gameObject.SetActive(false);
					}
				}
			}
		}
	}

	private void Update()
	{
        FindTarget();
        // Scanning and in-range reporting continue while off screen; only dish motion and
        // indicators pause.
        if (!isOffScreen)
        {
            RotateDish();
            SetIndicators();
        }
	}
	private void OnDisable()
	{
        if (_initialized)
        {
            // Each tracked player gets its exit notification before the set is cleared. The radar
            // is then reported and stops listening for destroyed ids.
            foreach (var player in _playersInRange)
            {
                mediator.RaiseUpdated(player, this);
            }
            _playersInRange.Clear();

            mediator.RaiseChanged(ownerMachineId, _isOnMyTeam, this);
            destructionReporter.RemoveOnIdUpdated(HandleOnDestroyed);
        }
	}

    private void OnEnable()
    {
        if (_initialized)
        {
            mediator.RaiseAdded(ownerMachineId, this);
            destructionReporter.AddOnIdUpdated(HandleOnDestroyed);
        }
    }
}
