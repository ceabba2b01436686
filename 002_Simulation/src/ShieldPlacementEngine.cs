/*
 * Places a shield when a machine's activation input fires. Add subscribes each MachineNode3 and
 * preallocates one pooled shield; Remove unsubscribes. OnActivation casts a ray through the screen
 * centre computed at initialization and spawns the shield on block armour within placement range.
 * With no hit, it spawns the shield floating at that range in front of the camera. The spawned
 * shield's transform and owner are then sent as ShieldSpawned.
 */
using System;
using Network.Events;
using Simulation;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class ShieldPlacementEngine : IWaitForFrameworkInitialization, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    IEngineNodeDB _nodesDB;
    Vector3 _screenCenter;
    Camera _camera;
    ShieldRequest _shieldRequest = new ShieldRequest();
    SpawnData _spawnData = new SpawnData();

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[] { typeof(MachineNode3) };
    }

    /// <summary>
    /// Non-MachineNode3 nodes are ignored. Preallocates one shield, choosing between two keys by
    /// whether the machine has an alternate shield.
    /// </summary>
    void INodeEngine<INode>.Add(INode node)
    {
        if (node is MachineNode3)
        {
            MachineNode3 machine = node as MachineNode3;
            machine.InputState.activate.subscribers += OnActivation;

            if (machine.PhysicsState.HasAlternateShield())
                ShieldSpawner.Preallocate(ObfuscatedStrings.GetString(1517135213), 1);
            else
                ShieldSpawner.Preallocate(ObfuscatedStrings.GetString(1517135236), 1);
        }
    }

    void INodeEngine<INode>.Remove(INode node)
    {
        if (node is MachineNode3)
        {
            MachineNode3 machine = node as MachineNode3;
            machine.InputState.activate.subscribers -= OnActivation;
        }
    }

    IEngineNodeDB IQueryableNodeEngine.nodesDB
    {
        set { _nodesDB = value; }
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // Integer division truncates odd sizes; z = 1 makes ScreenToWorldPoint return a point one
        // unit in front of the camera.
        _screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 1f);
        _camera = Camera.main;
    }

    [Inject] internal ShieldEntityFactory ShieldSpawner { private get; set; }

    [Inject] internal IEventDispatcher NetworkDispatcher { private get; set; }

    void OnActivation(ActivationEvent activation, int machineId)
    {
        MachineNode3 machine;
        ShieldEntity shield;
        int ownerId;

        Ray ray = _camera.ScreenPointToRay(_screenCenter);
        Vector3 cameraPoint = _camera.ScreenToWorldPoint(_screenCenter);

        // A machine missing from the node database gets nothing; otherwise the activation is
        // confirmed before placement.
        if (_nodesDB.QueryNode<MachineNode3>(machineId, out machine))
        {
            machine.StatsState.activationConfirmed.Dispatch(ref machineId);
            ownerId = machine.PhysicsState.ownerId;
            Rigidbody rigidbody = machine.ControlState.GetRigidbody();

            RaycastHit hit;

            // A hit attaches the spawned shield to the hit point and normal on the machine's
            // rigidbody.
            if (Physics.Raycast(ray, out hit, machine.ViewState.GetPlacementRange(), LayerMasks.BlockArmorMask))
            {
                _spawnData.Initialize(hit.point, hit.normal, rigidbody, Vector3.zero, Quaternion.identity, ownerId, true, true);
                shield = ShieldSpawner.Spawn(ObfuscatedStrings.GetString(1517135236), _spawnData, true);
            }
            else
            {
                // With no hit, the shield floats at placement range along the camera's forward,
                // with its up axis turned to face that direction.
                Vector3 position = cameraPoint + _camera.transform.forward * machine.ViewState.GetPlacementRange();
                Quaternion rotation = Quaternion.FromToRotation(Vector3.up, _camera.transform.forward);
                _spawnData.Initialize(Vector3.zero, Vector3.zero, null, position, rotation, ownerId, true, true);
                shield = ShieldSpawner.Spawn(ObfuscatedStrings.GetString(1517135236), _spawnData, false);
            }

            shield.gameObject.SetActive(true);
            // WithTransform's result replaces the stored request, which carries the shield's final
            // position, rotation and owner.
            _shieldRequest = _shieldRequest.WithTransform(shield.transform.position, shield.transform.rotation, ownerId);
            NetworkDispatcher.SendEvent(NetworkEvent.ShieldSpawned, _shieldRequest);
        }
    }
}
