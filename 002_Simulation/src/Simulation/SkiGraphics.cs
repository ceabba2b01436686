/*
 * Drives the visual parts of a ski every frame. The steering node turns to the steering angle, and
 * the suspension node slides between its compressed and extended marks based on two ground
 * raycasts. Local players read the angle from the CubeSki physics state in a child object, while
 * remote players keep whatever was last written to steerAngle. Start caches the transform, the
 * CubeSki and the suspension travel, so it must run before Update.
 */
using UnityEngine;
using Svelto.ECS;

namespace Simulation
{
    class SkiGraphics : MonoBehaviour, ISkiGraphicsState, IRemotePlayerFlag
    {
        /// <summary>
        /// The node that handles rotation
        /// </summary>
        [SerializeField]
        public Transform steeringNode;

        /// <summary>
        /// The node that handles movement on the axis between the extended position and the compressed position
        /// </summary>
        [SerializeField]
        public Transform suspensionNode;

        /// <summary>
        /// The node that handles rotation on the axis between the extended position and the compressed position
        /// </summary>
        [SerializeField]
        public Transform suspensionHinge;

        /// <summary>
        /// The position of the suspension node when the ski is touching the ground
        /// </summary>
        [SerializeField]
        public Transform compressedPosition;

        /// <summary>
        /// The position of the suspension node when the ski is fully extended and no longer touching the ground
        /// </summary>
        [SerializeField]
        public Transform extendedPosition;

        /// <summary>
        /// The transforms 'local pivot'
        /// </summary>
        [SerializeField]
        public Transform raycastPoint;

        /// <summary>
        /// The distance between the left hand and right hand to raycast points
        /// </summary>
        public float raycastOffset = 1.0f;

        /// <summary>
        /// The distance to the ground
        /// </summary>
        public float raycastDist = 1.0f;

        /// <summary>
        /// An addition to the length of the raycast. Used to make the raycast more reliable.
        /// </summary>
        public float raycastBackTrack = 0.2f;

        private CubeSki _ski;
        private Transform T;

        /// <summary>
        /// Distance between the extended and compressed marks along the up axis, clamped to the
        /// range 0.001 to raycastDist; the lower bound keeps the division in SetSuspensionHeight
        /// finite.
        /// </summary>
        private float suspensionTravel;
        /// <summary>
        /// Set from outside; when true, steerAngle is no longer overwritten from physics.
        /// </summary>
        public bool isRemotePlayer { private get; set; }

        private float mSteerAngle = 0.0f;
        public float steerAngle { get { return mSteerAngle; } set { mSteerAngle = value; } }

        private void Start()
        {
            T = GetComponent<Transform>();
            _ski = GetComponentInChildren<CubeSki>();

            suspensionTravel = Mathf.Clamp(
                                Mathf.Abs(Vector3.Dot(extendedPosition.position - compressedPosition.position, T.up)),
                                0.001f,
                                raycastDist);
        }

        private void Update()
        {
            RotateSteeringNode();
            SetSuspensionHeight();
        }

        private void RotateSteeringNode()
        {
            if (steeringNode != null) {
                if (isRemotePlayer == false) {
                    steerAngle = _ski.PhysicsState.steerAngle;
                }
                
                steeringNode.localRotation = Quaternion.AngleAxis(steerAngle, Vector3.up);
            }
        }

        private void SetSuspensionHeight()
        {
            // The two sample points sit raycastOffset either side of raycastPoint along the
            // forward axis. Each ray starts raycastBackTrack back along dir and is lengthened by
            // the same amount, so a surface right at the pivot is still hit.
            Vector3 dir = T.up;
            Vector3 diff = T.forward * raycastOffset;

            // A ray that hits nothing leaves its height at raycastDist, which is the fully
            // extended case.
            float leftNodeHeight = raycastDist, rightNodeHeight = raycastDist;

            Vector3 hitPoint = raycastPoint.position - (raycastBackTrack * dir);
            bool hitLeft;
            bool hitRight;

            RaycastHit hit;
            hitLeft = Physics.Raycast(hitPoint + diff, dir, out hit, raycastDist + raycastBackTrack, LayerMasks.BlockArmorMask);
            RaycastHit hit2;
            hitRight = Physics.Raycast(hitPoint - diff, dir, out hit2, raycastDist + raycastBackTrack, LayerMasks.BlockArmorMask);

            if (hitLeft)
            {
                // Removing the back-track gives the distance from the pivot, clamped to the range
                // 0 to raycastDist: a hit at 0.5 with a back-track of 0.2 gives 0.3.
                leftNodeHeight = Mathf.Clamp(hit.distance - raycastBackTrack, 0, raycastDist);
            }
            if (hitRight)
            {
                rightNodeHeight = Mathf.Clamp(hit2.distance - raycastBackTrack, 0, raycastDist);
            }

            float avgHeight = (leftNodeHeight + rightNodeHeight) * 0.5f;

            // pos is 0 when compressed and 1 when extended: a travel of 0.5 and an average height
            // of 0.3 give pos 0.6, placing the node 60% of the way towards the extended mark.
            float pos = Mathf.Clamp01(avgHeight / suspensionTravel);

            // The tilt comes from the height difference across the 2*raycastOffset baseline:
            // heights of 0.3 and 0.1 with an offset of 1 give atan2(0.2, 2), about 0.0997 rad or
            // 5.7 degrees about local X.
            float rotationAngle = Mathf.Atan2(leftNodeHeight - rightNodeHeight, 2.0f * raycastOffset);

            //move suspension node
            suspensionNode.position = (1-pos) * compressedPosition.position + pos * extendedPosition.position;
            //rotate suspension hinge node
            suspensionHinge.localRotation = Quaternion.AngleAxis(rotationAngle * Mathf.Rad2Deg, Vector3.right); // Rotation X on local rotation since local rotation is setup relative to the parent node


            // These debug rays use the unshifted sample points and the measured heights, and they
            // appear only in the editor.
            Debug.DrawRay(raycastPoint.position + diff, dir * leftNodeHeight, Color.green);
            Debug.DrawRay(raycastPoint.position - diff, dir * rightNodeHeight, Color.green);
        }
    }
}
