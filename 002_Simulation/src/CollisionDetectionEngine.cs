/*
 * Switches the locally owned machine's rigidbody between discrete and continuous collision
 * detection on each physics tick, depending on how far it would travel in that step. Add and
 * Remove keep the one node owned by this client in localNode. PhysicsTick does nothing while no
 * such node is registered.
 */
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class CollisionDetectionEngine : SingleNodeEngine<MachineRigidbodyNode>, IPhysicallyTickable
{
    public CollisionDetectionEngine()
    {
    }

    public IEngineNodeDB GetNodesDB()
    {
        return this.engineNodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set
        {
            this.engineNodesDB = value;
        }
    }

    public void PhysicsTick(float deltaSec)
    {
        if (this.localNode != null)
        {
            this.UpdateCollisionMode(this.localNode, deltaSec);
        }
    }

    private void UpdateCollisionMode(MachineRigidbodyNode node, float deltaTime)
    {
        // The rigidbody is read from the tracked local node, and the step is skipped when that
        // node has no rigidbody.
        Rigidbody rb = this.localNode.rigidbodyComponent.rb;
        if (rb != null)
        {
            float magnitude = rb.velocity.magnitude;
            // This is the distance covered in one step. At 60 units/s and 0.02 s it is 1.2, which
            // is above 1, so Continuous is chosen. At 40 units/s it is 0.8, so Discrete is
            // restored. A value of exactly 1 counts as Discrete. The mode is only assigned when it
            // differs from the current one.
            float num = magnitude * deltaTime;
            if (num > 1f)
            {
                if (rb.collisionDetectionMode != CollisionDetectionMode.Continuous)
                {
                    rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
                    return;
                }
            }
            else if (rb.collisionDetectionMode != CollisionDetectionMode.Discrete)
            {
                rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
            }
        }
    }

    protected override void Add(MachineRigidbodyNode enginenode)
    {
        // Only a node owned by this client is tracked. A later owned node replaces an earlier one,
        // and Remove clears the field only for the same node instance.
        if (enginenode.ownerComponent.ownedByMe)
        {
            this.localNode = enginenode;
        }
    }

    protected override void Remove(MachineRigidbodyNode enginenode)
    {
        if (this.localNode == enginenode)
        {
            this.localNode = null;
        }
    }

    private MachineRigidbodyNode localNode;

    private IEngineNodeDB engineNodesDB;
}
