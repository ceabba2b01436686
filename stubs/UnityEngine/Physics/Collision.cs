// Stand-in for the Unity engine's Collision.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; set; }

        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];

        public Vector3 relativeVelocity { get; set; }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get { return rigidbody != null ? rigidbody.transform : (collider != null ? collider.transform : null); }
        }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }
    }
}
