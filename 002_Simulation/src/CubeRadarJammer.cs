/*
 * Spins a jammer part faster as more radars report for its owner, and registers its power with
 * RadarTracker. Start resolves the machine and owner ids, then calls OnEnable itself. It does this
 * because Unity runs OnEnable before Start, while the _initialized guard still skips registration.
 * While enabled, the jammer stays registered with the tracker and subscribed to the notifier,
 * whose callbacks change the radar count that sets the spin speed.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal class CubeRadarJammer : MonoBehaviour, IPowerSource
{
    /// <summary>
    /// Radar count at which the spin speed reaches maxSpeed; further radars add no speed.
    /// </summary>
    private const int MAX_RADAR_JAMMING = 10;

    public Transform top;
    public float power = 2f;
    public float minSpeed = 180f;
    public float maxSpeed = 1080f;

    private int _radarCount = 0;
    private float _currentRotationSpeed;
    private float _stepSpeed;
    private int _ownerId;
    private int _machineId;
    private float _power;
    private bool _isOnMyTeam;
    private bool _initialized;

    private TargetRegistry _machineRootContainer;
    
    private TargetingService _playerTeamsContainer;
    
    private TargetLinkIndex _playerMachinesContainer;
    
    private RadarTracker _manager;
    
    private EnemyRadarNotifier _radarMediator;
    
    [Svelto.IoC.Inject]
    internal TargetRegistry machineRootContainer
    {
        private get
        {
            return _machineRootContainer;
        }
        set
        {
            _machineRootContainer = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal TargetingService playerTeamsContainer
    {
        private get
        {
            return _playerTeamsContainer;
        }
        set
        {
            _playerTeamsContainer = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal TargetLinkIndex playerMachinesContainer
    {
        private get
        {
            return _playerMachinesContainer;
        }
        set
        {
            _playerMachinesContainer = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal RadarTracker manager
    {
        private get
        {
            return _manager;
        }
        set
        {
            _manager = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal EnemyRadarNotifier radarMediator
    {
        private get
        {
            return _radarMediator;
        }
        set
        {
            _radarMediator = value;
        }
    }

    private void HandleOnRangeEnter(int ownerId, CubeEnemyRadar radar)
    {
        // Only callbacks carrying this machine's owner id count. The first one posts a Fabric
        // event on this object, but only when the owner is the local player.
        if (ownerId == _ownerId)
        {
            _radarCount++;
            if (_radarCount == 1 && playerTeamsContainer.IsMe(TargetType.Player, ownerId))
            {
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078895), this.gameObject);
            }
            ComputeCurrentSpeed();
        }
    }
    
    private void HandleOnRangeExit(int ownerId, CubeEnemyRadar radar)
    {
        if (ownerId == _ownerId)
        {
            _radarCount--;
            ComputeCurrentSpeed();
        }
    }       

    private void Start()
    {
        _power = power;
        _currentRotationSpeed = 0;
        // Speed added per extra radar: with the defaults, (1080 - 180) / 9 = 100 degrees per
        // second.
        _stepSpeed = (maxSpeed - minSpeed) / (MAX_RADAR_JAMMING - 1);
        GameObject go = ObjectUtilities.GetRootObject(transform);
        _machineId = machineRootContainer.GetId(TargetType.Player, go);
        _ownerId = playerMachinesContainer.GetValue(TargetType.Player, _machineId);
        _isOnMyTeam = playerTeamsContainer.IsAlly(TargetType.Player, _ownerId);
        _initialized = true;

        OnEnable();
    }
    
    public void LevelUp(OverclockerLevelData overclockerLevelData)
    {
        // Power is always scaled from the base value, so levels do not compound, and only a rise
        // is passed to the tracker: base 2 with jammerPower 1.5 gives 3, adding 1.
        float previousPower = _power;
        _power = power * overclockerLevelData.jammerPower;
        float diffPower = _power - previousPower;
        if (diffPower > 0f)
        {
            manager.AddJammerPower(_machineId, diffPower);
        }
    }

    private void Update()
    {
        // Turns about the negative local up axis; a speed of zero leaves the top still.
        top.Rotate(-Vector3.up * _currentRotationSpeed * Time.deltaTime, Space.Self);
    }

    public float GetPower()
    {
        return _power;
    }

    private void ComputeCurrentSpeed()
    {
        int radars = Mathf.Min(_radarCount, MAX_RADAR_JAMMING);
        // One radar gives minSpeed and each further one adds a step, up to the cap: three radars
        // give 180 + 2 × 100 = 380, and twelve give 1080.
        _currentRotationSpeed = _radarCount > 0 ? minSpeed + _stepSpeed * (radars - 1) : 0;
    }

    private void OnDisable()
    {
        // The guard skips calls made before Start has resolved the ids.
        if(_initialized)
        {
            manager.UnregisterJammer(_ownerId, _machineId, _isOnMyTeam, this);
            radarMediator.UnsubscribeRemoved(HandleOnRangeEnter);
            radarMediator.UnsubscribeUpdated(HandleOnRangeExit);
        }
    }
    
    private void OnEnable()
    {
        if(_initialized)
        {
            manager.RegisterJammer(_ownerId, _machineId, this);
            radarMediator.SubscribeRemoved(HandleOnRangeEnter);
            radarMediator.SubscribeUpdated(HandleOnRangeExit);
        }
    }
}
