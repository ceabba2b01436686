/*
 * Spins a radar receiver's inner sphere while any target listed by DamageInfoManager lies within
 * range. Only the local player's receivers keep this component. The others destroy it in Start.
 * Local receivers register with the manager in Start, register again on re-enable and are removed
 * on disable. Update counts frames between range checks and rotates only while receiving.
 */
using UnityEngine;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class CubeRadarReceiver : MonoBehaviour, IPowerSource
{
    private const int CHECK_FOR_NEW_TARGET_EVERY_X_FRAMES = 30;
    /// <summary>
    /// Shared by all receivers: each new one starts its frame counter one higher, so their range
    /// checks fall on different frames.
    /// </summary>
    private static int _startFrame = 0;

    public float range;
    public Transform innerSphere;
    public float rotatingSpeed = 180;

    private bool _initialized = false;
    private int _lastTargetCheck;
    private float _range;
    private bool _isMe;
    private bool _isReceiving;
    private Vector3 _rotationVector;

    private TargetRegistry _machineRootContainer;
    
    private TargetingService _playerTeamsContainer;
    
    private TargetLinkIndex _playerMachinesContainer;
    
    private DamageInfoManager _manager;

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
    internal DamageInfoManager manager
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

    private void Start()
    {
        // The first receiver starts at 0 and checks once its counter passes 30; the second starts
        // at 1 and checks one frame sooner.
        _lastTargetCheck = _startFrame;
        _startFrame++;

        _range = range;
        GameObject gameObject = ObjectUtilities.GetRootObject(transform);
        int id = machineRootContainer.GetId(TargetType.Player, gameObject);
        int ownerId = playerMachinesContainer.GetValue(TargetType.Player, id);

        _isMe = playerTeamsContainer.IsMe(TargetType.Player, ownerId);
        _rotationVector = new Vector3(0, -rotatingSpeed, 0);

        if (_isMe)
        {
            manager.AddReceiver(this);
        }
        else
        {
            // Destroy(this) removes only this component, not the part.
            Destroy(this);
        }
        _initialized = true;
    }

    public void LevelUp(OverclockerLevelData overclockerLevelData)
    {
        // Scales the base range, so repeated levels do not compound: range 100 with receiverRange
        // 1.2 gives 120.
        _range = overclockerLevelData.receiverRange * range;
    }

    private void Update()
    {
        SetIsReceiving();
        Rotate();
    }

    public float GetRange()
    {
        return _range;
    }

    private void SetIsReceiving()
    {
        if (_lastTargetCheck > CHECK_FOR_NEW_TARGET_EVERY_X_FRAMES)
        {
            List<CubeEnemyRadar> targets = manager.GetTargetReceivedPositions();
            for (int i = 0; i < targets.Count; ++i)
            {
                // Squared distances avoid a square root: with range 50 the limit is 2500, so a
                // target 40 units away (1600) is in range.
                float distSquared = (transform.position - targets[i].vertTrans.position).sqrMagnitude;
                bool isInRange = distSquared < _range * _range;
                if (isInRange)
                {
                    // The first target in range ends the check. The counter is reset only when no
                    // target is in range.
                    Enable(true);
                    return;
                }
            }
            _lastTargetCheck = 0;
            Enable(false);
        }
        else
        {
            _lastTargetCheck++;
        }
    }

    private void Enable(bool enable)
    {
        // The Fabric event is posted only on the change from not receiving to receiving, not on
        // every check.
        if (_isReceiving != enable && enable)
        {   
            Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517078864), this.gameObject);
        }
        _isReceiving = enable;
    }

    private void Rotate()
    {
        if (_isReceiving)
        {
            innerSphere.Rotate(_rotationVector * Time.deltaTime, Space.Self);
        }
    }

    private void OnEnable()
    {
        // Guarded because OnEnable runs before Start, and Start makes the first registration
        // itself.
        if (_initialized && _isMe)
        {
            manager.AddReceiver(this);
        }
    }

    private void OnDisable()
    {
        if (_initialized && _isMe)
        {
            manager.RemoveReceiver(this);
        }
    }
}
