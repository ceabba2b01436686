/*
 * Holds a timestamped set of rigid-body pose captures together with a PhysicsBodyState. One
 * constructor pre-sizes blank snapshots to fill later. The other captures position, rotation,
 * centers of mass and angular velocity from each bot's Rigidbody, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class RigidbodySnapshots : IRangedItem
{
    public List<RigidbodySnapshot> Snapshots;
    public PhysicsBodyState BodyState;
    /// <summary>
    /// Defaults to -1 until a time is assigned.
    /// </summary>
    public float Timestamp { get; set; } = -1f;

    public RigidbodySnapshots()
    {
    }

    public RigidbodySnapshots(int count, PhysicsBodyState bodyState)
    {
        // With a count of zero or less, Snapshots stays null rather than empty, so readers must
        // check for null.
        if (count > 0)
        {
            Snapshots = new List<RigidbodySnapshot>(count);

            for (int i = 0; i < count; i++)
            {
                Snapshots.Add(new RigidbodySnapshot());
            }
        }

        BodyState = bodyState;
    }

    public RigidbodySnapshots(List<BotHandle> bots, PhysicsBodyState bodyState)
    {
        // bots must not be null. Snapshot i corresponds to bots[i].
        Snapshots = new List<RigidbodySnapshot>(bots.Count);

        for (int i = 0; i < bots.Count; i++)
        {
            Snapshots.Add(new RigidbodySnapshot(bots[i].Rigidbody));
        }

        BodyState = bodyState;
    }

    internal sealed class RigidbodySnapshot
    {
        public Vector3 Position;
        public Vector3 WorldCenterOfMass;
        public Quaternion Rotation;
        public Vector3 CenterOfMass;
        public Vector3 AngularVelocity;

        public RigidbodySnapshot()
        {
        }

        public RigidbodySnapshot(Rigidbody rigidbody)
        {
            Position = rigidbody.position;
            Rotation = rigidbody.rotation;
            CenterOfMass = rigidbody.centerOfMass;
            WorldCenterOfMass = rigidbody.worldCenterOfMass;
            AngularVelocity = rigidbody.angularVelocity;
        }
    }
}
