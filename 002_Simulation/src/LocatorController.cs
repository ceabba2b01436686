using System;
using System.Collections.Generic;
using Simulation;
using Svelto.ECS;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class LocatorController
{
    readonly Dictionary<string, List<EmpTargetingLocatorMonoBehaviour>> _spawnedLocators = new Dictionary<string, List<EmpTargetingLocatorMonoBehaviour>>();
    readonly Func<EmpTargetingLocatorMonoBehaviour> _createLocator;
    string _prefabName;

    public LocatorController()
    {
        _createLocator = CreateLocator;
    }

    [Inject] internal IGameObjectFactory GameObjectFactory { private get; set; }
    [Inject] internal IEntityFactory EntityFactory { private get; set; }
    [Inject] internal EmpTargetingLocatorPool LocatorPool { private get; set; }

    public void Dispatch(string prefabName, int numNeeded)
    {
        _prefabName = prefabName;
        LocatorPool.Preallocate(prefabName, numNeeded, _createLocator);
    }

    public void Dispatch(string prefabName, Vector3 position, DamageableNode owner, bool isOnMyTeam)
    {
        RecycleFinishedLocators(prefabName);

        _prefabName = prefabName;
        EmpTargetingLocatorMonoBehaviour locator = LocatorPool.Use(prefabName, _createLocator);

        locator.ownerId = owner.position.ownerId;
        locator.ownerMachineId = owner.position.machineId;
        locator.isOnMyTeam = isOnMyTeam;

        GameObject gameObject = locator.gameObject;
        gameObject.transform.position = position;
        gameObject.SetActive(true);

        GetSpawned(prefabName).Add(locator);
    }

    void RecycleFinishedLocators(string prefabName)
    {
        List<EmpTargetingLocatorMonoBehaviour> spawned = GetSpawned(prefabName);

        for (int i = spawned.Count - 1; i >= 0; i--)
        {
            EmpTargetingLocatorMonoBehaviour locator = spawned[i];
            if (locator == null)
            {
                spawned.RemoveAt(i);
            }
            else if (locator.gameObject.activeSelf == false)
            {
                spawned.RemoveAt(i);
                LocatorPool.Recycle(locator, prefabName);
            }
        }
    }

    List<EmpTargetingLocatorMonoBehaviour> GetSpawned(string prefabName)
    {
        List<EmpTargetingLocatorMonoBehaviour> spawned;
        if (_spawnedLocators.TryGetValue(prefabName, out spawned) == false)
        {
            spawned = new List<EmpTargetingLocatorMonoBehaviour>();
            _spawnedLocators.Add(prefabName, spawned);
        }

        return spawned;
    }

    EmpTargetingLocatorMonoBehaviour CreateLocator()
    {
        GameObject gameObject = GameObjectFactory.Build(_prefabName);
        gameObject.SetActive(true);

        EntityFactory.BuildEntity(gameObject);

        gameObject.SetActive(false);
        return gameObject.GetComponent<EmpTargetingLocatorMonoBehaviour>();
    }
}
