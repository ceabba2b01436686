using System.Collections.Generic;
using UnityEngine;

internal sealed class TargetPool
{
    const int HistorySize = 10;

    public void Register(int playerId, int bufferIndex, List<BotHandle> bodies)
    {
        RigidbodySnapshots initial = new RigidbodySnapshots(bodies.Count, new PhysicsBodyState());

        for (int i = 0; i < bodies.Count; i++)
        {
            Rigidbody rigidbody = bodies[i].Rigidbody;
            RigidbodySnapshots.RigidbodySnapshot snapshot = initial.Snapshots[i];

            if (rigidbody != null)
            {
                snapshot.CenterOfMass = rigidbody.centerOfMass;
                snapshot.WorldCenterOfMass = rigidbody.position + rigidbody.rotation * rigidbody.centerOfMass;
                snapshot.Position = snapshot.WorldCenterOfMass;
                snapshot.Rotation = rigidbody.rotation;
            }
        }

        ObjectRingBuffer<RigidbodySnapshots> snapshots = new ObjectRingBuffer<RigidbodySnapshots>(HistorySize);
        snapshots.FillWith(initial);
        _snapshotBuffers[bufferIndex] = snapshots;

        _inputBuffers[playerId] = new ObjectRingBuffer<MachineInputState>(HistorySize);
    }

    public ObjectRingBuffer<RigidbodySnapshots> GetBuffer(int bufferIndex)
    {
        ObjectRingBuffer<RigidbodySnapshots> buffer;
        _snapshotBuffers.TryGetValue(bufferIndex, out buffer);
        return buffer;
    }

    public ObjectRingBuffer<MachineInputState> GetInputBuffer(int playerId)
    {
        ObjectRingBuffer<MachineInputState> buffer;
        _inputBuffers.TryGetValue(playerId, out buffer);
        return buffer;
    }

    readonly Dictionary<int, ObjectRingBuffer<RigidbodySnapshots>> _snapshotBuffers = new Dictionary<int, ObjectRingBuffer<RigidbodySnapshots>>();
    readonly Dictionary<int, ObjectRingBuffer<MachineInputState>> _inputBuffers = new Dictionary<int, ObjectRingBuffer<MachineInputState>>();
}
