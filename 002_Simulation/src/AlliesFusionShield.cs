/*
 * Keeps an ally shield's shape as plain data. InitHealer copies the centers and radii of the
 * capsule and sphere colliders into ShieldShape values and destroys the colliders; the getters
 * then return those shapes and the position.
 */
using Photon;
using Steamworks;
using UnityEngine;

internal class AlliesFusionShield : MonoBehaviour, Svelto.ES.Legacy.IComponent, HealerComponent
{
    public CapsuleCollider capsuleCollider;
    public SphereCollider[] sphereColliders;
    private ShieldShape _cylinder;
    private ShieldShape[] _spheres;

    /// <summary>
    /// Call once, before GetCylinder or GetSpheres; GetSpheres returns null until then.
    /// </summary>
    public void InitHealer()
    {
        _cylinder = new ShieldShape(capsuleCollider.center, capsuleCollider.radius);
        Destroy(capsuleCollider); // we no longer need these but we keep the info

        _spheres = new ShieldShape[sphereColliders.Length];

        for (var i = 0; i < sphereColliders.Length; i++)
        {
            _spheres[i] = new ShieldShape(sphereColliders[i].center, sphereColliders[i].radius);
            Destroy(sphereColliders[i]);
        }
    }

    /// <summary>
    /// activeSelf ignores parents, so this stays true under an inactive parent.
    /// </summary>
    public bool IsActive()
    {
        return gameObject.activeSelf == true;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public ShieldShape GetCylinder()
    {
        return _cylinder;
    }

    public ShieldShape[] GetSpheres()
    {
        return _spheres;
    }
}
