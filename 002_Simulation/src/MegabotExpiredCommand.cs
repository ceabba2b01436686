/*
 * Handles a megabot-expired payload for one client. It snapshots the physics state of the body
 * currently linked to the client, relinks the client to the given spawn point, clears its hit
 * points and starts a release from that snapshot. Inject must run before Execute, because Execute
 * reads the stored data.
 */
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

internal sealed class MegabotExpiredCommand : ICommand, IInjectableCommand<MegabotExpiredData>
{
    public ICommand Inject(MegabotExpiredData data)
    {
        _data = data;
        return this;
    }

    public void Execute()
    {
        var clientId = _data.ClientId;
        var spawnPoint = _data.SpawnPoint;
        var megabotId = Targets.GetSecondaryValue(TargetType.Player, clientId);
        var rigidBody = Physics.GetRigidbody(TargetType.Player, megabotId);
        // These values are read before SetSecondaryValue below, because that call overwrites the
        // link used to find this body.
        var com = rigidBody.worldCenterOfMass;
        var rot = rigidBody.rotation;
        var vel = rigidBody.velocity;
        var angVel = rigidBody.angularVelocity;

        Targets.SetSecondaryValue(TargetType.Player, clientId, spawnPoint);
        Health.RemoveHitPoints(TargetType.Player, clientId);
        SpawnEvents.StartRelease(new TransformSnapshot(com, rot, clientId, vel, angVel));

        // A pair-changed event is raised only when the spawn point is not an even key of the
        // client.
        if (!TargetLinkIndex.IsEvenKeyOf(clientId, spawnPoint))
        {
            Respawn.RaisePairChanged(clientId, spawnPoint);
        }
    }

    private MegabotExpiredData _data;

    [Inject]
    public TargetLinkIndex Targets { private get; set; }
    [Inject]
    public ActiveTargetChecker Health { private get; set; }
    [Inject]
    public RigidbodyLocator Physics { private get; set; }
    [Inject]
    public TargetingService Stats { private get; set; }
    [Inject]
    internal PhysicsObjectEngine SpawnEvents { private get; set; }
    [Inject]
    public GameEventHub Respawn { private get; set; }
    [Inject]
    public CommandBuilder Factory { private get; set; }
}
