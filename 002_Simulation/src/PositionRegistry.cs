using System.Collections.Generic;
using UnityEngine;

internal sealed class PositionRegistry
{
    private readonly Dictionary<int, Vector3> _positions = new Dictionary<int, Vector3>();

    public void Register(int id, Vector3 position)
    {
        _positions[id] = position;
    }

    public Vector3 GetPosition(int id)
    {
        Vector3 position;
        _positions.TryGetValue(id, out position);
        return position;
    }
}
