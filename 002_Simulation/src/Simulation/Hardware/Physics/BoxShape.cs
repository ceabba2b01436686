using UnityEngine;

namespace Simulation.Hardware.Physics
{
    internal sealed class BoxShape : BoundsBase
    {
        private Vector3 _extents;
        private Vector3 _offset;

        public BoxShape(Collider collider)
        {
            BoxCollider box = collider as BoxCollider;
            Transform colliderTransform = collider.GetComponent<Transform>();
            Transform rootTransform = ObjectUtilities.FindParentCubeTransform(colliderTransform);
            Vector3 scale = colliderTransform.lossyScale;
            Vector3 extents = colliderTransform.rotation * Vector3.Scale(box.size, scale);
            for (int axis = 0; axis < 3; axis++)
            {
                extents[axis] = Mathf.Abs(extents[axis]);
            }
            _extents = extents;
            _offset = colliderTransform.position - rootTransform.position + colliderTransform.rotation * Vector3.Scale(box.center, scale);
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
