// Stand-in for the Unity engine's ContactPoint.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public Collider thisCollider { get; set; }

        public Collider otherCollider { get; set; }

        public float separation { get; set; }
    }
}
