/*
 * Keeps cube tint in step with block values. After injection it subscribes to shot-fired events
 * and two health-change events. For each reported block that is not batchable, it passes a ratio
 * to the cube's MachinePartColorUpdater. OnFrameworkDestroyed drops the same subscriptions that
 * OnDependenciesInjected made. Injection also switches the global shader keywords from alpha-test
 * off to on.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

sealed class MachineHealthTintController : IWaitForFrameworkDestruction, IInjectionListener
{
    MachineEventRelay _machineEventRelay;
    TargetLinkIndex _targetLinkIndex;
    CubeDestructionNotifier _cubeDestructionNotifier;
    TargetHandlerRegistry _targetHandlerRegistry;

    /// <summary>
    /// Runs after all injected properties are set, so the event sources used here are available.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        MessageBus.AddOnShotFired(OnShotFired);
        WeaponHealthEvents.ajfs(OnHealthChanged);
        WeaponHealthEvents.ajfu(OnHealthChanged);
        InitializeShader();
    }

    [Inject]
    internal MachineEventRelay MessageBus { private get { return _machineEventRelay; } set { _machineEventRelay = value; } }

    [Inject]
    internal TargetLinkIndex TeamIndexResolver { private get { return _targetLinkIndex; } set { _targetLinkIndex = value; } }

    [Inject]
    internal CubeDestructionNotifier WeaponHealthEvents { private get { return _cubeDestructionNotifier; } set { _cubeDestructionNotifier = value; } }

    [Inject]
    internal TargetHandlerRegistry MachinePartRegistry { private get { return _targetHandlerRegistry; } set { _targetHandlerRegistry = value; } }

    void InitializeShader()
    {
        Shader.DisableKeyword("ROBOCRAFT_ALPHATEST_OFF");
        Shader.EnableKeyword("ROBOCRAFT_ALPHATEST_ON");
    }

    void OnHealthChanged(int port, int groupID, FasterList<Block> blocks, TargetType groupAffiliation)
    {
        UpdateHealth(port, groupID, blocks);
    }

    void UpdateHealth(int port, int groupID, FasterList<Block> blocks)
    {
        // Resolves the group ID to a machine ID for player targets, then the machine ID to its
        // CubeWorld, before tinting the blocks.
        int machineID = TeamIndexResolver.GetSecondaryValue(TargetType.Player, groupID);
        CubeWorld cubeWorld = MachinePartRegistry.Get(TargetType.Player, machineID);
        UpdateHealth(cubeWorld, blocks);
    }

    void UpdateHealth(CubeWorld cubeWorld, FasterList<Block> blocks)
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            Block block = blocks[i];

            // Batchable cubes are skipped and get no tint update.
            if (!block.GetPersistentCubeData().isBatchable)
            {
                GameObject cubeObject = cubeWorld.GetCubeObject(block.position);
                // lnp divided by lnq as floats. Any ratio below 1 is capped at 0.8: for 95 of 100
                // the ratio is 0.95 and becomes 0.8, while 50 of 100 stays 0.5, and a full ratio
                // of 1 passes unchanged.
                float healthRatio = (float)block.lnp / (float)block.lnq;

                if (healthRatio < 1f)
                {
                    healthRatio = Math.Min(healthRatio, 0.8f);
                }

                cubeObject.GetComponent<Simulation.MachinePartColorUpdater>().SetHealth(healthRatio);
            }
        }
    }

    /// <summary>
    /// Shot hits are tinted using the CubeWorld carried in the target state and its secondary-hit
    /// list, without the ID lookup above.
    /// </summary>
    void OnShotFired(WeaponTargetState targetState)
    {
        UpdateHealth(targetState.weaponState, targetState.secondaryHits);
    }

    public void OnFrameworkDestroyed()
    {
        MessageBus.RemoveOnShotFired(OnShotFired);
        WeaponHealthEvents.ajft(OnHealthChanged);
        WeaponHealthEvents.ajfv(OnHealthChanged);
    }
}
