/*
 * Watches the registered CubeHAR objects and drives the one with the highest level. Each Tick
 * reads that cube's rigidbody speed and tilt. Once the cube has rested long enough it is
 * activated: sounds start on it and Activate runs on every cube; otherwise all cubes are
 * deactivated. ApplyForces fires the active top cube, plays firing effects on all cubes,
 * deactivates them and then invokes the listeners added through AddListener. hoverForceChanged
 * records that forces were applied until ResetForcesApplied clears it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Ticker;
using UnityEngine;

internal sealed class CubeActivationController : ITickable
{
    // Run when forces are applied
    private Action applyForceDelegate = () => { };

    // Registered CubeHARs
    List<CubeHAR> cubeHars = new List<CubeHAR>();
    // The current highest level CubeHAR. Forces will only ever be applied to this.
    CubeHAR highestLevelCubeHar;
    /// <summary>
    /// Time.time of the last tick the top cube was moving, or of the last register or unregister;
    /// the rest timers in Tick count from it.
    /// </summary>
    float lastTimeCubeHarInAir;
    bool isCubeInAir;
    bool isCubeFacingUp;
    bool isActivated;

    int highestLevel;

    private bool hoverForceChanged;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddListener(Action applyForceDelegate)
    {
        this.applyForceDelegate += applyForceDelegate;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveListener(Action applyForceDelegate)
    {
        this.applyForceDelegate -= applyForceDelegate;
    }

    public void RegisterCube(CubeHAR cubeHar)
    {
        cubeHars.Add(cubeHar);

        // The comparison is strict, so on a tie the earlier cube stays on top. A cube with level 0
        // or less never becomes the top cube here, because highestLevel starts at 0.
        if (cubeHar.level > highestLevel)
        {
            highestLevelCubeHar = cubeHar;
            highestLevel = cubeHar.level;
        }

        // Resets the rest timer so a changed cube set gets a fresh waiting period before
        // activation.
        lastTimeCubeHarInAir = Time.time;
    }

    public void UnregisterCube(CubeHAR cubeHar)
    {
        cubeHars.Remove(cubeHar);

        if (cubeHars.Count > 0)
            findNewHighestLevelCubeHar();
        else
        {
            highestLevelCubeHar = null;
            highestLevel = 0;
        }

        lastTimeCubeHarInAir = Time.time;
    }

    private void findNewHighestLevelCubeHar()
    {
        highestLevel = 0;

        foreach (var cubeHar in cubeHars)
        {
            if (cubeHar.level > highestLevel)
            {
                highestLevelCubeHar = cubeHar;
                highestLevel = cubeHar.level;
            }
        }
    }

    private void TemporaryActivate()
    {
        if (!isActivated)
        {
            if (highestLevelCubeHar != null)
            {
                highestLevelCubeHar.applyForces = true;
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517085110),
                    Fabric.EventAction.PlaySound, null, highestLevelCubeHar.gameObject);
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517085078),
                    Fabric.EventAction.PlaySound, null, highestLevelCubeHar.gameObject);

                foreach (var cubeHar in cubeHars)
                    cubeHar.Activate();
            }

            isActivated = true;
        }
    }

    public void DeactivateCubes()
    {
        if (isActivated)
        {
            if (highestLevelCubeHar != null)
            {
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517085110),
                    Fabric.EventAction.StopSound, null, highestLevelCubeHar.gameObject);
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517085078),
                    Fabric.EventAction.StopSound, null, highestLevelCubeHar.gameObject);
            }


            foreach (var cubeHar in cubeHars)
            {
                cubeHar.Deactivate();
                cubeHar.applyForces = false;
            }

            isActivated = false;
        }
    }

    public void ApplyForces(bool forceLiftoffFire)
    {
        if (isActivated)
        {
            highestLevelCubeHar.ApplyForces(forceLiftoffFire);
            hoverForceChanged = true;

            foreach (var cubeHar in cubeHars)
                cubeHar.FireSFX(forceLiftoffFire);

            // Deactivating after firing clears applyForces and the active state, so ApplyForces
            // does nothing again until Tick reactivates the cubes.
            DeactivateCubes();
            applyForceDelegate();
        }
    }

    public void StartCharging()
    {
        if (isActivated)
        {
            highestLevelCubeHar.StartCharge();        
        }
    }

    public void Tick(float deltaSec)
    {
        if (highestLevelCubeHar != null)
        {
            // A speed above 0.5 counts as moving and refreshes the rest timer.
            if (highestLevelCubeHar.RB.velocity.magnitude > 0.5f)
            {
                lastTimeCubeHarInAir = Time.time;
                isCubeInAir = true;
            }
            else
            {
                isCubeInAir = false;
            }

            // A dot product of two unit vectors above 0.5 means the cube's up axis is within 60
            // degrees of world up.
            if (Vector3.Dot(highestLevelCubeHar.cacheRBT.up, Vector3.up) > 0.5f)
                isCubeFacingUp = true;
            else
                isCubeFacingUp = false;

            // Example: a cube still for 3 s and upright fails both tests and is deactivated; still
            // for 3 s but tipped 90 degrees, it activates; still for 6 s, it activates in any
            // orientation. The else branch runs on every tick the tests fail, so activation lasts
            // only while they hold.
            if (Time.time - lastTimeCubeHarInAir > 5f && !isCubeInAir)
                TemporaryActivate();
            else if (Time.time - lastTimeCubeHarInAir > 2f && !isCubeInAir && !isCubeFacingUp)
                TemporaryActivate();
            else
                DeactivateCubes();
        }
    }

    public bool HasForcesApplied()
    {
        return hoverForceChanged;
    }

    public void ResetForcesApplied()
    {
        hoverForceChanged = false;
    }
}
