/*
 * Ties a box collider to its owner and to the game object it sits on.
 */
using UnityEngine;

internal struct ColliderBinding
{
    public GameObject Body;
    public BodyOwner Owner;
    public BoxCollider Collider;

    public ColliderBinding(BodyOwner aOwner, BoxCollider aCollider)
    {
        // Body is taken from the collider itself.
        Body = aCollider.gameObject;
        Owner = aOwner;
        Collider = aCollider;
    }
}
