using UnityEngine;

namespace Simulation.Hardware.Physics
{
    internal sealed class ColliderBounds : BoundsBase
    {
        private Vector3 _extents;
        private Vector3 _offset;

        public ColliderBounds(Collider collider)
        {
            CapsuleCollider capsule = collider as CapsuleCollider;
            Transform colliderTransform = collider.GetComponent<Transform>();
            Transform rootTransform = ObjectUtilities.FindParentCubeTransform(colliderTransform);
            Vector3 scale = colliderTransform.lossyScale;
            float diameter = 2f * capsule.radius;
            Vector3 size = new Vector3(diameter, diameter, diameter);
            size[capsule.direction] = Mathf.Max(capsule.height, diameter);
            Vector3 extents = colliderTransform.rotation * Vector3.Scale(size, scale);
            for (int axis = 0; axis < 3; axis++)
            {
                extents[axis] = Mathf.Abs(extents[axis]);
            }
            _extents = extents;
            _offset = colliderTransform.position - rootTransform.position + colliderTransform.rotation * Vector3.Scale(capsule.center, scale);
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
