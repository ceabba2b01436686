// Stand-in for the Unity engine's Joint.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }

        public Vector3 axis { get; set; } = Vector3.right;

        public Vector3 anchor { get; set; }

        public Vector3 connectedAnchor { get; set; }

        public bool autoConfigureConnectedAnchor { get; set; } = true;

        public float breakForce { get; set; } = float.PositiveInfinity;

        public float breakTorque { get; set; } = float.PositiveInfinity;

        public bool enableCollision { get; set; }

        public bool enablePreprocessing { get; set; } = true;
    }
}
