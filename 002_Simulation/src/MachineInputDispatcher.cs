/*
 * Feeds per-player tile-flag inputs into remote-client input wrappers and into each player's input
 * ring buffer. RegisterClient allows several clients per player ID. ApplyInputs walks the
 * serialized flags and skips the local player and any player with no client. For each remaining
 * player it records one MachineInputState into the buffer from the injected TargetPool, then
 * copies the same eight flags onto every registered client.
 */
using Svelto.IoC;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

sealed class MachineInputDispatcher
{
    [Inject]
    public TargetPool InputRegistry { protected get; set; }

    [Inject]
    public TargetingService PlayerRegistry { protected get; set; }

    [Inject]
    public TargetLinkIndex Clock { protected get; set; }

    public void RegisterClient(int playerId, MachineInputWrapperRemoteClient client)
    {
        // The list is created on a player's first registration. The class offers no way to
        // unregister a client.
        if (_clients.ContainsKey(playerId) == false)
        {
            _clients[playerId] = new List<MachineInputWrapperRemoteClient>();
        }

        _clients[playerId].Add(client);
    }

    public void ApplyInputs(TileFlagsSerializer inputs)
    {
        foreach (KeyValuePair<int, TileFlagsSerializer.TileFlags> pair in inputs.TileFlagsByIndex)
        {
            // IsMe keeps the local player's own wrappers untouched. Entries for IDs without a
            // registered client are dropped without being recorded.
            if (PlayerRegistry.IsMe(TargetType.Player, pair.Key) == false && _clients.ContainsKey(pair.Key))
            {
                // Recorded once per player, before the clients are written, not once per client.
                RecordInput(pair.Key, pair.Value);

                foreach (MachineInputWrapperRemoteClient client in _clients[pair.Key])
                {
                    // Flag-to-control mapping. RecordInput uses the same mapping, so the two must
                    // change together.
                    client.horizontalAxis = pair.Value.DirectionX;
                    client.forwardAxis = pair.Value.DirectionY;
                    client.moveUpwards = pair.Value.IsBlockedLeft;
                    client.moveDown = pair.Value.IsBlockedRight;
                    client.pulseAR = pair.Value.IsBlockedFront;
                    client.toggleLight = pair.Value.IsBlockedBack;
                    client.strafeLeft = pair.Value.IsHighlighted;
                    client.strafeRight = pair.Value.IsHidden;
                }
            }
        }
    }

    void RecordInput(int playerId, TileFlagsSerializer.TileFlags flags)
    {
        ObjectRingBuffer<MachineInputState> buffer = InputRegistry.GetInputBuffer(playerId);

        // Skips silently when the pool has no buffer for this player or the flags entry is null.
        // Clients are still updated in that case.
        if (buffer != null && flags != null)
        {
            MachineInputState state = new MachineInputState();
            state.SetHorizontalAxis(flags.DirectionX);
            state.SetForwardAxis(flags.DirectionY);
            state.SetMoveUpwards(flags.IsBlockedLeft);
            state.SetMoveDown(flags.IsBlockedRight);
            state.pulseAR = flags.IsBlockedFront;
            state.SetToggleLight(flags.IsBlockedBack);
            state.SetStrafeLeft(flags.IsHighlighted);
            state.SetStrafeRight(flags.IsHidden);
            buffer.Add(state);
        }
    }

    Dictionary<int, List<MachineInputWrapperRemoteClient>> _clients = new Dictionary<int, List<MachineInputWrapperRemoteClient>>();
}
