/*
 * Collects the CubeAntiGravity cubes under a game object and, on each tick, counts how many are
 * active and gives that count to every active cube so the volume is shared among them. It also
 * switches every cube's functionals on or off while alignment rectification or a stun is in
 * progress. Initialize must run first, and it does nothing if no cubes are found. In that case the
 * controller is never ticked and never hears stun events. One shared enabled flag holds the latest
 * on or off decision from rectification or stun, and SetThrustersEnabled pushes that flag to every
 * cube.
 */
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// Logic class to handle how the volume of an anti gravity cube is divided
/// depending on the numer of anti gravity cubes present
/// </summary>
internal sealed class AntiGravityController : IComponent, ITickable, IAlignmentRectifierListener
{
    /// <summary>
    /// Filled once in Initialize; destroyed cubes are pruned at the start of each Tick.
    /// </summary>
    private List<CubeAntiGravity> _components = new List<CubeAntiGravity>();

    /// <summary>
    /// Active-cube count from the last redistribution; it starts at 0, so the first tick with any
    /// active cube always redistributes.
    /// </summary>
    private int _numThrusters;

    /// <summary>
    /// Last decision from rectification or stun events; whichever event arrived most recently wins.
    /// </summary>
    private bool enabled = true;

    public void AlignmentRectifierStarted()
    {
        enabled = false;
        SetThrustersEnabled();
    }

    public void AlignmentRectifierEnded()
    {
        enabled = true;
        SetThrustersEnabled();
    }

    public void Initialize(GameObject gameObject, ITicker componentScheduler, ActionRegistry observerManager)
	{
		CubeAntiGravity[] components = gameObject.GetComponentsInChildren<CubeAntiGravity>();

        if(components.Length == 0)
            return;

        _components.AddRange(components);
        componentScheduler.Add(this);

        observerManager.AddAction<MachineStunnedData>(OnMachineStunned);
    }

    private void OnMachineStunned(ref MachineStunnedData data)
    {
        // A stun turns the cubes off, and the end of a stun turns them back on.
        enabled = data.isStunned == false;
        SetThrustersEnabled();
    }

    #region ITickable
    public void Tick(float deltaSec)
    {
        // Unity's overloaded == treats destroyed objects as null, so cubes destroyed since the
        // last tick are dropped here.
        _components.RemoveAll(r => r == null);
        int enabledCubes = 0;
        for(int i = 0; i < _components.Count; i++)
        {
            CubeAntiGravity c = _components[i];
            if(c.gameObject.activeSelf == true)
                enabledCubes++;
        }

        // Work is done only when the active count changes. For example, going from 4 active cubes
        // to 3 sets numberHeliumCubes to 3 on each of the 3 remaining cubes.
        if(_numThrusters != enabledCubes)
        {
            DivideVolumeBetweenDesabledCubes(enabledCubes);
            SetThrustersEnabled();
        }
    }
    #endregion ITickable

    private void DivideVolumeBetweenDesabledCubes(int numEnabledCubes)
    {
        _numThrusters = numEnabledCubes;
        for(int i = 0; i < _components.Count; i++)
        {
            CubeAntiGravity component = _components[i];
            // Inactive cubes keep whatever count they last received.
            if(component.gameObject.activeSelf == true)
                component.numberHeliumCubes = numEnabledCubes;
        }
    }

    void SetThrustersEnabled()
    {
        for(int x = 0; x < _components.Count; ++x)
        {
            var thruster = _components[x];
            if(null != thruster)
                thruster.SetFunctionalsEnabled(enabled);
        }
    }
}
