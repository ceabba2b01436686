/*
 * Thruster cube that, on its owner's machine, turns button presses into a timed charge and a push,
 * and on other machines only replays the firing effects. Start finds the parent Rigidbody, chooses
 * torqueWithWings or torqueNoWings, and works out whether the local player owns the cube. Only
 * owned cubes register with harManager, which ProcessLocalPlayer calls on press, long hold and
 * release. ApplyForces pushes the body and applies a roll torque that grows with tilt and charge
 * time.
 */
using Fabric;
using Simulation;
using Simulation.Hardware.Weapons;
using Simulation.Hardware;
using Svelto.IoC;
using UnityEngine;
using System;
using Svelto.Pools;

internal sealed class CubeHAR : MonoBehaviour
{
    [Inject]
    internal CubeActivationController harManager { private get; set; }

    [Inject]
    internal TargetRegistry machineRootContainer { private get; set; }

    [Inject]
    internal TargetLinkIndex playerMachinesContainer { private get; set; }

    [Inject]
    internal TargetingService playerTeamsContainer { private get; set; }

    const float REMOTE_REPEAT_TIME = 2.0f;
    const float REMOTE_MIN_VELOCITY = 0.01f;

    public bool isActive = false;

    public ParticleSystem[] loopSFX;

    public GameObject fireSFX;

    public int level;

    public float maxMass;

    public float accel;
    public float torqueNoWings;
    public float torqueWithWings;
    /// <summary>
    /// Set in Start when any child of the parent has a CubeAerofoil, CubeLeg or CubeHoverBlade.
    /// </summary>
    bool _hasWingsOrLegsOrHoverBlades;

    const float BACKWARDS_FACTOR = 0.5f;

    public string activeSound;
    public string loopSound;
    public string fireSound;
    public string chargeSound;

    /// <summary>
    /// Button state from the previous frame, used to detect press and release edges.
    /// </summary>
    bool _lastInput;
    const float MAX_CHARGE_TIME = 2f;
    float _chargeStartTime;

    bool _isOwnedByPlayer;
    bool _initialized;

    const float EXTRA_FORCE_MULTIPLIER = 1f;

    [Inject]
    internal GameObjectPool gameObjectPool { get; set; }

    public Rigidbody RB { get; set; }

    public Transform cacheRBT { get; set; }

    public CubeInput cubeInput { private get; set; }

    public bool applyForces { get; set; }

    void Awake()
    {
        // Each thruster adds its own CubeInput, which Update reads every frame.
        cubeInput = gameObject.AddComponent<CubeInput>();
    }

    void Start()
    {
        if (transform.parent != null)
        {
            RB = transform.parent.GetComponent<Rigidbody>();
            cacheRBT = RB.transform;
        }

        CubeAerofoil wing = transform.parent.GetComponentInChildren<CubeAerofoil>();
        if (wing != null)
        {
            _hasWingsOrLegsOrHoverBlades = true;
        }

        CubeLeg leg = transform.parent.GetComponentInChildren<CubeLeg>();
        if (leg != null)
        {
            _hasWingsOrLegsOrHoverBlades = true;
        }

        CubeHoverBlade blade = transform.parent.GetComponentInChildren<CubeHoverBlade>();
        if (blade != null)
        {
            _hasWingsOrLegsOrHoverBlades = true;
        }

        GameObject machineRoot = ObjectUtilities.GetRootObject(transform);
        int machineRootId = machineRootContainer.GetId(TargetType.Player, machineRoot);
        int playerId = playerMachinesContainer.GetValue(TargetType.Player, machineRootId);
        _isOwnedByPlayer = playerTeamsContainer.IsMe(TargetType.Player, playerId);
        _initialized = true;
        // Unity runs OnEnable before Start, when ownership was still unknown; calling it here does
        // the registration.
        OnEnable();
        PlayLoopSFX(false);
        // Reserves one pooled fire effect before its first use in FireSFX.
        gameObjectPool.Preallocate(fireSFX.name, 1, () => gameObjectPool.AddRecycleOnDisableForParticles(fireSFX, true, true));
    }

    private void PlayLoopSFX(bool playing)
    {
        foreach(var p in loopSFX)
        {
            if(p != null)
            {
                if (playing)
                {
                    p.Play();
                }
                else
                {
                    p.Stop();
                }
            }
        }
    }

    public void Activate()
    {
        PlayLoopSFX(true);
        isActive = true;
    }

    public void Deactivate()
    {
        PlayLoopSFX(false);
        isActive = false;
        EventManager.Instance.PostEvent(chargeSound, EventAction.StopSound, null, gameObject);
    }

    public void ApplyForces(bool localPlayer)
    {

        // A local call does nothing once the charge has run past MAX_CHARGE_TIME; a non-local call
        // always applies.
        if (localPlayer && Time.time - _chargeStartTime > MAX_CHARGE_TIME)
        {
            return;
        }

        // Grows from 1 to 2 with hold time: held 1 s gives 1 + 0.5 × 1 = 1.5, and 2 s or more
        // gives 2. Only the torque uses it.
        float extraSpeedMultiplier = 1.0f + BACKWARDS_FACTOR * Mathf.Clamp(Time.time - _chargeStartTime, 0f, MAX_CHARGE_TIME) * EXTRA_FORCE_MULTIPLIER;

        // World up minus half the body's forward, normalised, then scaled by the mass capped at
        // maxMass.
        Vector3 dir = Vector3.up - BACKWARDS_FACTOR * cacheRBT.forward;
        dir.Normalize();
        dir *= Mathf.Clamp(RB.mass, 0, maxMass) * accel;
        RB.AddForce(dir, ForceMode.Impulse);
        float num;

        if (_hasWingsOrLegsOrHoverBlades)
        {
            // A tilt of 90°, mass 100 under a 200 cap, torque 2 and multiplier 1.5 give 90/360 ×
            // 100 × 2 × 1.5 = 75.
            num = 1f / 360f * Vector3.Angle(Vector3.up, cacheRBT.up) * Mathf.Clamp(RB.mass, 0f, maxMass) * torqueWithWings * extraSpeedMultiplier;
        }
        else
        {
            num = 1f / 360f * Vector3.Angle(Vector3.up, cacheRBT.up) * Mathf.Clamp(RB.mass, 0f, maxMass) * torqueNoWings * extraSpeedMultiplier;
        }
        
        float i = Vector3.Angle(Vector3.up, cacheRBT.right);
        float i2 = Vector3.Angle(Vector3.up, -cacheRBT.right);

        // The sign depends on which side of the body points nearer world up, so the torque about
        // forward flips with the roll direction.
        if (i < i2)
        {
            RB.AddTorque(cacheRBT.forward * -num, ForceMode.Impulse);
        }
        else
        {
            RB.AddTorque(cacheRBT.forward * num, ForceMode.Impulse);
        }
    }

    public void FireSFX(bool localPlayer)
    {
        if (localPlayer && Time.time - _chargeStartTime > MAX_CHARGE_TIME)
        {
            return;
        }

        // Reuses a pooled effect, attaches it to the cube, and replaces the charge, active and
        // loop sounds with the fire sound.
        GameObject recycledSFX = gameObjectPool.Use(fireSFX.name, () => gameObjectPool.AddRecycleOnDisableForParticles(fireSFX, true, true));
        recycledSFX.SetActive(true);
        recycledSFX.transform.position = transform.position;
        recycledSFX.transform.parent = transform;
        EventManager.Instance.PostEvent(chargeSound, EventAction.StopSound, null, gameObject);
        EventManager.Instance.PostEvent(activeSound, EventAction.StopSound, null, gameObject);
        EventManager.Instance.PostEvent(loopSound, EventAction.StopSound, null, gameObject);
        EventManager.Instance.PostEvent(fireSound, EventAction.PlaySound, null, gameObject);
    }

    public void StartCharge()
    {
        EventManager.Instance.PostEvent(chargeSound, EventAction.PlaySound, null, gameObject);
    }

    private void Update()
    {
        if (_isOwnedByPlayer)
		{
			ProcessLocalPlayer();
		}
		else
		{
			ProcessRemotePlayer();
        }
    }

    private void ProcessLocalPlayer()
    {
        // Release edge: the button was held last frame and is now up.
        if (!cubeInput.PulseAR && _lastInput)
        {
            _lastInput = false;
            harManager.ApplyForces(true);
        }
        if (cubeInput.PulseAR && !_lastInput)
        {
            _chargeStartTime = Time.time;
            harManager.StartCharging();
            _lastInput = true;
        }

        // While the button is held on an active cube past MAX_CHARGE_TIME, this calls
        // harManager.ApplyForces(false) on every frame.
        if (cubeInput.PulseAR && _lastInput)
        {
            if (isActive)
            {
                if (Time.time - _chargeStartTime > MAX_CHARGE_TIME)
                {
                    harManager.ApplyForces(false);
                }
            }
        }
    }

    private void ProcessRemotePlayer()
    {
        // Clearing the flag makes each received pulse play the fire effects once.
        if (cubeInput.PulseAR)
        {
            FireSFX(false);
            cubeInput.ClearPulseAR();
        }
    }

    /// <summary>
    /// Registers only the owner's cubes, and only after Start has resolved ownership.
    /// </summary>
    void OnEnable()
    {
        if (_initialized && _isOwnedByPlayer)
        {
            harManager.RegisterCube(this);
        }
    }

    void OnDisable()
    {
        if (_initialized && _isOwnedByPlayer)
        {
            harManager.UnregisterCube(this);
        }
    }
}
