/*
 * Keeps a two-way map between integer ids and game objects, separately for each TargetType.
 * Register writes both directions and Unregister removes both. Lookups by id or by object
 * therefore agree as long as each pair is registered once.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class TargetRegistry
{
    private Dictionary<TargetType, Dictionary<int, GameObject>> _objectsById =
        new Dictionary<TargetType, Dictionary<int, GameObject>>(new TargetTypeComparer());
    private Dictionary<TargetType, Dictionary<GameObject, int>> _idsByObject =
        new Dictionary<TargetType, Dictionary<GameObject, int>>(new TargetTypeComparer());

    public void Register(TargetType type, int id, GameObject target)
    {
        // Both inner maps are created together the first time a type is seen, so checking one
        // outer map is enough.
        if (!_objectsById.ContainsKey(type))
        {
            _objectsById[type] = new Dictionary<int, GameObject>();
            _idsByObject[type] = new Dictionary<GameObject, int>();
        }

        _objectsById[type][id] = target;
        _idsByObject[type][target] = id;
    }

    public void Unregister(TargetType type, int id)
    {
        // Throws KeyNotFoundException if the type or id was never registered.
        _idsByObject[type].Remove(_objectsById[type][id]);
        _objectsById[type].Remove(id);
    }

    public bool Contains(TargetType type, GameObject target)
    {
        if (!_objectsById.ContainsKey(type))
            return false;

        // Scans every value in the type's map. ContainsObjectKey answers the same question with a
        // hash lookup on the reverse map.
        return _objectsById[type].ContainsValue(target);
    }

    public bool Contains(TargetType type, int id)
    {
        if (!_idsByObject.ContainsKey(type))
            return false;

        return _idsByObject[type].ContainsValue(id);
    }

    public GameObject GetObject(TargetType type, int id)
    {
        return _objectsById[type][id];
    }

    public int GetId(TargetType type, GameObject target)
    {
        return _idsByObject[type][target];
    }

    public bool ContainsObjectKey(TargetType type, GameObject target)
    {
        if (!_idsByObject.ContainsKey(type))
            return false;

        return _idsByObject[type].ContainsKey(target);
    }
}
