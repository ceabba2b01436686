/*
 * Keeps a Rigidbody's centre of mass, inertia tensor, tensor rotation, drag and angular drag in
 * step with its cubes. On each physics tick, PhysicsTick first applies any result finished by a
 * background TargetFormation compute. It then checks whether the body's mass has changed; if it
 * has and no compute is running, it copies the active blocks into a list and queues a new compute
 * on the thread pool. The result handler and ApplyPendingResult share the pending fields under
 * _syncLock. Once the Rigidbody is destroyed, the syncer removes itself from the ticker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.Ticker;
using UnityEngine;

internal sealed class RigidbodyStateSyncer : IPhysicallyTickable
{
    private float _angularDrag;
    private WaitCallback _computeCallback;
    private TargetFormation _formation;
    private Vector3 _centerOfMass;
    private bool _formationFlag;
    private bool _hasPendingResult;
    private float _drag;
    private bool _massChanged;
    private Vector3 _inertiaTensor;
    private Quaternion _inertiaTensorRotation;
    private CubeWorld _cubeWorld;
    /// <summary>
    /// Snapshot handed to the worker; it is refilled only when no compute is running, so the worker
    /// never reads a list being rewritten.
    /// </summary>
    private FasterList<Block> _cubes;
    private float _lastMass;
    private Rigidbody _rigidbody;
    /// <summary>
    /// Set on the main thread before queueing, so the next tick cannot queue a second compute
    /// before the worker starts; it is cleared in finally, so a throwing compute still allows later
    /// recomputes.
    /// </summary>
    private volatile bool _isComputing;
    private ITicker _ticker;
    private object _syncLock = new object();

    public RigidbodyStateSyncer(Rigidbody rigidbody, CubeWorld cubeWorld, ITicker ticker, bool formationFlag, TargetType targetType)
    {
        int capacity = cubeWorld.GetActiveCount();
        _rigidbody = rigidbody;
        _cubeWorld = cubeWorld;
        _formationFlag = formationFlag;
        _cubes = new FasterList<Block>(capacity);
        _computeCallback = new WaitCallback(state =>
        {
            _isComputing = true;
            Thread.MemoryBarrier();
            try
            {
                _formation.Compute(_cubes, _formationFlag);
            }
            catch (Exception exception)
            {
                // Exceptions are logged, not rethrown, so a failed compute leaves the previous
                // physics values in place.
                Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517141814), exception.Message, exception.StackTrace), true);
            }
            finally
            {
                _isComputing = false;
                Thread.MemoryBarrier();
            }
        });
        _ticker = ticker;
        // The result handler maps Position to centre of mass, Scale to inertia tensor, Rotation to
        // tensor rotation, Weight to drag and Spread to angular drag, and flags the result as
        // pending.
        _formation = new TargetFormation(new Action<TargetFormation.FormationResult>(result =>
        {
            lock (_syncLock)
            {
                _centerOfMass = result.Position;
                _inertiaTensor = result.Scale;
                _inertiaTensorRotation = result.Rotation;
                _drag = result.Weight;
                _angularDrag = result.Spread;
                _hasPendingResult = true;
            }
        }), capacity, targetType);
    }

    public void PhysicsTick(float deltaTime)
    {
        // Unity's null check is also true for a destroyed Rigidbody, which ends the ticking.
        if (_rigidbody == null)
        {
            _ticker.Remove(this);
            return;
        }
        // A finished result is applied before a new compute can be queued in the same tick.
        ApplyPendingResult();
        CheckMassChange();
    }

    private void QueueRecalculation()
    {
        HashSet<Block> cubes = _cubeWorld.GetActiveBlocks();
        _cubes.Clear();
        // The active HashSet is copied on the main thread, so the worker only touches this list
        // and never the live set.
        _cubes.AddRange(cubes);
        _isComputing = true;
        ThreadPool.QueueUserWorkItem(_computeCallback);
    }

    private void CheckMassChange()
    {
        // The |= keeps a change seen while a compute is running until it ends, so it then triggers
        // one more compute; since _lastMass starts at 0, any body of nonzero mass, e.g. 10,
        // computes on its first tick.
        _massChanged |= !Mathf.Approximately(_rigidbody.mass, _lastMass);
        Thread.MemoryBarrier();
        if (_massChanged && !_isComputing)
        {
            QueueRecalculation();
            // _lastMass records the mass at queue time, so only later changes count.
            _lastMass = _rigidbody.mass;
            _massChanged = false;
        }
    }

    private void ApplyPendingResult()
    {
        lock (_syncLock)
        {
            if (_hasPendingResult)
            {
                _rigidbody.centerOfMass = _centerOfMass;
                _rigidbody.inertiaTensor = _inertiaTensor;
                _rigidbody.inertiaTensorRotation = _inertiaTensorRotation;
                _rigidbody.drag = _drag;
                _rigidbody.angularDrag = _angularDrag;
                _hasPendingResult = false;
            }
        }
    }
}
