/*
 * Moves a machine owned by this client to a teleport destination over a fixed time, then restores
 * its physics. When a teleport starts, the machine's velocities and inertia tensor are saved by
 * machine id, and its collisions and rotation are switched off. Each tick then pushes the
 * rigidbody toward the destination and schedules a camera move. When the machine arrives or the
 * time runs out, the saved physics is restored, the teleport is marked ended, and a packet
 * broadcasts the end. An id update for the local player also ends an active teleport.
 */
using System;
using System.Collections.Generic;
using Network.Events;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TeleportEngine2 : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine,
    IInjectionListener, INodeEngine<INode>, ITickable, ITickableBase
{
    private TeleportCamera _teleportCamera;
    private IEventDispatcher _context;
    private MachineEventRelay _ticker;
    private TargetingService _timeProvider;
    private IEngineNodeDB _nodesDB;
    /// <summary>
    /// One packet instance is reused and rewritten for every broadcast.
    /// </summary>
    private ReadyStatePacket _packet = new ReadyStatePacket();
    /// <summary>
    /// Written by OnTeleportStarted and read back by EndTeleport, keyed by machine id. EndTeleport
    /// throws if it never saw the start.
    /// </summary>
    private Dictionary<int, Vector3> _velocities = new Dictionary<int, Vector3>();
    private Dictionary<int, Vector3> _angularVelocities = new Dictionary<int, Vector3>();
    private Dictionary<int, Vector3> _inertiaTensors = new Dictionary<int, Vector3>();

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[] { typeof(TeleportableNode), typeof(StunnableMachineNode) };
    }

    void INodeEngine<INode>.Add(INode node)
    {
        if (node is TeleportableNode)
        {
            var teleportable = node as TeleportableNode;
            teleportable.teleportComponent.teleportStarted.subscribers += OnTeleportStarted;
        }
        else if (node is StunnableMachineNode)
        {
            var stunnable = node as StunnableMachineNode;
            // The camera comes from the stunnable node; if several are added, the last one is
            // used.
            _teleportCamera = stunnable.teleportCamera;
        }
    }

    void INodeEngine<INode>.Remove(INode node)
    {
        if (node is TeleportableNode)
        {
            var teleportable = node as TeleportableNode;
            teleportable.teleportComponent.teleportStarted.subscribers -= OnTeleportStarted;
        }
    }

    void ITickable.Tick(float delta)
    {
        UpdateTeleports();
    }

    [Inject]
    internal IEventDispatcher Context
    {
        get { return _context; }
        set { _context = value; }
    }

    [Inject]
    internal MachineEventRelay Ticker
    {
        get { return _ticker; }
        set { _ticker = value; }
    }

    [Inject]
    internal TargetingService TimeProvider
    {
        get { return _timeProvider; }
        set { _timeProvider = value; }
    }

    private IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    public void OnDependenciesInjected()
    {
        // Registered once dependencies are injected and removed on framework destruction, so
        // OnIdUpdated runs only between those two points.
        Ticker.AddOnIdUpdated(OnIdUpdated);
    }

    public void OnFrameworkDestroyed()
    {
        Ticker.RemoveOnIdUpdated(OnIdUpdated);
    }

    private void OnIdUpdated(int id)
    {
        // Only the local player's id counts. The loop then handles only the first node that player
        // owns and stops, whether or not that node was teleporting.
        if (id != TimeProvider.GetLocalPlayerId())
            return;

        var nodes = GetNodesDB().QueryNodes<TeleportableNode>();
        for (int i = 0; i < nodes.Count; i++)
        {
            TeleportableNode node = nodes[i];
            if (node.ownerComponent.ownerId == id)
            {
                if (node.teleportComponent.teleportActivated)
                {
                    int machineId = node.ownerComponent.machineId;
                    Vector3 destination = node.teleportComponent.destination;
                    Rigidbody rigidbody = node.rigidbodyComponent.GetRigidbody();
                    Vector3 direction = (destination - rigidbody.position).normalized;
                    Vector3 cameraPosition = _teleportCamera.GetPosition();
                    float timer = node.teleportComponent.teleportTimer;
                    float distance = node.teleportComponent.distance;
                    MeshProvider settings = node.teleportSettings;

                    EndTeleport(node, machineId, rigidbody, direction, cameraPosition, timer, distance, settings);
                }
                break;
            }
        }
    }

    private void UpdateTeleports()
    {
        var nodes = GetNodesDB().QueryNodes<TeleportableNode>();
        for (int i = 0; i < nodes.Count; i++)
        {
            TeleportableNode node = nodes[i];
            if (node.ownerComponent.weaponOwnedByMe && node.teleportComponent.teleportActivated)
            {
                int machineId = node.ownerComponent.machineId;
                Vector3 destination = node.teleportComponent.destination;
                Rigidbody rigidbody = node.rigidbodyComponent.GetRigidbody();
                Vector3 direction = (destination - rigidbody.position).normalized;
                // Camera following is switched off on every frame the teleport runs, and the
                // camera position is read after that.
                _teleportCamera.SetFollowing(false);
                Vector3 cameraPosition = _teleportCamera.GetPosition();
                float timer = node.teleportComponent.teleportTimer;
                MeshProvider settings = node.teleportSettings;
                float teleportTime = settings.teleportTime;
                float distance = node.teleportComponent.distance;

                // 0.010000001 is 0.1 squared. The move continues while the body is more than 0.1
                // units away and the timer is below teleportTime; otherwise the teleport ends.
                if (Vector3.SqrMagnitude(destination - rigidbody.position) > 0.010000001f && timer < teleportTime)
                    MoveTowardsDestination(node, destination, rigidbody, direction, cameraPosition, settings, teleportTime, distance);
                else
                    EndTeleport(node, machineId, rigidbody, direction, cameraPosition, timer, distance, settings);
            }
        }
    }

    private void MoveTowardsDestination(TeleportableNode node, Vector3 destination, Rigidbody rigidbody, Vector3 direction,
        Vector3 cameraPosition, MeshProvider settings, float teleportTime, float distance)
    {
        // Speed is distance divided by teleportTime. Example: distance 20 and teleportTime 0.5
        // give 40 units per second, about 0.64 units in a 0.016 s frame.
        rigidbody.position = Vector3.MoveTowards(rigidbody.position, destination, distance / teleportTime * Time.deltaTime);
        node.teleportComponent.teleportTimer += Time.deltaTime;

        float timer = node.teleportComponent.teleportTimer;
        // The camera is sent once the timer reaches cameraDelay, and only if it is not already
        // moving.
        if (timer >= settings.cameraDelay && !_teleportCamera.IsMoving())
            MoveCamera(direction, cameraPosition, settings, distance);
    }

    private void EndTeleport(TeleportableNode node, int machineId, Rigidbody rigidbody, Vector3 direction,
        Vector3 cameraPosition, float timer, float distance, MeshProvider settings)
    {
        // Gives back the state saved by OnTeleportStarted. It then resets the component so
        // UpdateTeleports skips this node, signals teleportEnded with the node id, and broadcasts
        // an inactive state.
        RestorePhysics(rigidbody, direction, _velocities[machineId], _angularVelocities[machineId], _inertiaTensors[machineId],
            cameraPosition, timer, settings, distance);

        node.teleportComponent.teleportTimer = 0f;
        node.teleportComponent.teleportActivated = false;

        int nodeId = node.ID;
        node.teleportComponent.teleportEnded.Dispatch(ref nodeId);

        _packet.SetState(false, node.ownerComponent.ownerId, node.ID);
        Context.SendEvent(NetworkEvent.BroadcastActivateTeleportEffect, _packet);
    }

    private void RestorePhysics(Rigidbody rigidbody, Vector3 direction, Vector3 velocity, Vector3 angularVelocity,
        Vector3 inertiaTensor, Vector3 cameraPosition, float timer, MeshProvider settings, float distance)
    {
        // If the teleport ended before the camera delay, the camera move that
        // MoveTowardsDestination never started is started here.
        if (timer < settings.cameraDelay)
            MoveCamera(direction, cameraPosition, settings, distance);

        // The saved velocities are restored only if an 8-unit ray from the centre of mass along
        // the saved velocity hits nothing in the armor connector mask. Otherwise the body keeps
        // its current velocity.
        if (!Physics.Raycast(rigidbody.worldCenterOfMass, velocity.normalized, 8f, LayerMasks.ArmorConnectorMask))
        {
            rigidbody.velocity = velocity;
            rigidbody.angularVelocity = angularVelocity;
        }

        rigidbody.detectCollisions = true;
        rigidbody.constraints = RigidbodyConstraints.None;
        rigidbody.inertiaTensor = inertiaTensor;
    }

    private void MoveCamera(Vector3 direction, Vector3 cameraPosition, MeshProvider settings, float distance)
    {
        _teleportCamera.SetMoving(true);
        _teleportCamera.SetMoveTime(settings.cameraTime);
        // The target is the camera position moved by the teleport distance along the direction to
        // the destination. Example: direction (0,0,1), distance 20 and camera at (0,5,0) give
        // (0,5,20).
        Vector3 target = cameraPosition + direction * distance;
        _teleportCamera.SetTarget(target);
    }

    private void OnTeleportStarted(ModelView view, int nodeId)
    {
        TeleportableNode node;
        // Node ids that are not found are ignored.
        if (GetNodesDB().QueryNode<TeleportableNode>(nodeId, out node))
        {
            int machineId = node.ownerComponent.machineId;
            Rigidbody rigidbody = node.rigidbodyComponent.GetRigidbody();

            _velocities[machineId] = rigidbody.velocity;
            _angularVelocities[machineId] = rigidbody.angularVelocity;
            rigidbody.detectCollisions = false;
            _inertiaTensors[machineId] = rigidbody.inertiaTensor;
            // Collisions stay off and rotation stays frozen until RestorePhysics switches them
            // back.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        }
    }
}
