/*
 * Replays rigidbody snapshots from a ring buffer by moving each bot between two consecutive
 * snapshots. Tick advances a read index behind the buffer's write index and carries leftover time
 * into the next pair. The other TimedEffect members do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class SnapshotInterpolator : TimedEffect
{
    private ObjectRingBuffer<RigidbodySnapshots> snapshots;
    private List<BotHandle> bots;
    private int currentIndex;
    private float elapsed;

    public SnapshotInterpolator(ObjectRingBuffer<RigidbodySnapshots> snapshots, List<BotHandle> bots)
    {
        this.snapshots = snapshots;
        this.bots = bots;
    }

    public void SetSpeed(float speed)
    {
    }

    public float GetDelay()
    {
        return 0f;
    }

    public void Start()
    {
    }

    public void Tick(float deltaTime)
    {
        if (snapshots == null || bots == null)
        {
            return;
        }

        int capacity = snapshots.Capacity();
        int writeIndex = snapshots.WriteIndex();
        int nextIndex = (currentIndex + 1) % capacity;

        // With fewer than two snapshots ready ahead of the write position, nothing moves.
        if (nextIndex == writeIndex || currentIndex == writeIndex)
        {
            return;
        }

        RigidbodySnapshots from = snapshots.Get(currentIndex);
        RigidbodySnapshots to = snapshots.Get(nextIndex);
        float duration = to.Timestamp - from.Timestamp;
        int bodyIndex = 0;

        // bodyIndex advances only for bots that have a rigidbody, so snapshot entries pair, in
        // order, with those bots.
        foreach (BotHandle bot in bots)
        {
            if (bot.Rigidbody == null)
            {
                continue;
            }

            // The fraction elapsed / duration uses time accumulated before this frame's delta is
            // added.
            Vector3 position = Vector3.Lerp(from.Snapshots[bodyIndex].Position, to.Snapshots[bodyIndex].Position, elapsed / duration);
            Quaternion rotation = Quaternion.Slerp(from.Snapshots[bodyIndex].Rotation, to.Snapshots[bodyIndex].Rotation, elapsed / duration);
            bot.Rigidbody.MovePosition(position);
            bot.Rigidbody.MoveRotation(rotation);
            bodyIndex++;
        }

        elapsed += deltaTime;

        // With duration 0.1 and elapsed 0.13, elapsed becomes 0.03 and the next pair starts. The
        // index does not move onto the write position.
        if (elapsed >= duration && currentIndex + 1 != writeIndex)
        {
            elapsed -= duration;
            currentIndex++;

            if (currentIndex >= snapshots.Capacity())
            {
                currentIndex = 0;
            }
        }
    }

    public void Stop(float time)
    {
    }
}
