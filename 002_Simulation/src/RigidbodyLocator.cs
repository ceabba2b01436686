using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class RigidbodyLocator
{
    readonly Dictionary<TargetType, Dictionary<int, Rigidbody>> _bodies = new Dictionary<TargetType, Dictionary<int, Rigidbody>>();

    public void Register(TargetType targetType, int id, Rigidbody rigidbody)
    {
        Dictionary<int, Rigidbody> bodies;
        if (!_bodies.TryGetValue(targetType, out bodies))
        {
            bodies = new Dictionary<int, Rigidbody>();
            _bodies[targetType] = bodies;
        }
        bodies[id] = rigidbody;
    }

    public Rigidbody GetRigidbody(TargetType targetType, int id)
    {
        Dictionary<int, Rigidbody> bodies;
        Rigidbody rigidbody;
        if (_bodies.TryGetValue(targetType, out bodies) && bodies.TryGetValue(id, out rigidbody))
            return rigidbody;
        return null;
    }
}
