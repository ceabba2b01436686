using UnityEngine;

namespace Simulation.Hardware.Physics
{
    internal sealed class SphereShape : BoundsBase
    {
        private Vector3 _extents;
        private Vector3 _offset;

        public SphereShape(Collider collider)
        {
            SphereCollider sphere = collider as SphereCollider;
            Transform colliderTransform = collider.GetComponent<Transform>();
            Transform rootTransform = ObjectUtilities.FindParentCubeTransform(colliderTransform);
            Vector3 scale = colliderTransform.lossyScale;
            float diameter = 2f * sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            _extents = new Vector3(diameter, diameter, diameter);
            _offset = colliderTransform.position - rootTransform.position + colliderTransform.rotation * Vector3.Scale(sphere.center, scale);
        }

        public override Vector3 GetSize()
        {
            return _extents;
        }

        public override Vector3 GetCenterOffset()
        {
            return _offset;
        }
    }
}
