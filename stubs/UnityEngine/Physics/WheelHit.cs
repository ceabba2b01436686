// Stand-in for the Unity engine's WheelHit.
namespace UnityEngine
{
    public struct WheelHit
    {
        public Collider collider { get; set; }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float force { get; set; }
    }
}
