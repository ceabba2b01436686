// Stand-in for the Unity engine's Joint.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }

        public Vector3 axis { get; set; } = Vector3.right;

        public Vector3 anchor { get; set; }
    }
}
