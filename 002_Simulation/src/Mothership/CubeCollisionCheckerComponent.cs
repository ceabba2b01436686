using UnityEngine;

namespace Mothership
{
    internal sealed class CubeCollisionCheckerComponent : MonoBehaviour
    {
        public CollisionResolver machineCollisionChecker;

        private bool _queuedForCheck;

        public void MoveToQueueCheckCollisionLayer()
        {
            _queuedForCheck = true;
            SetLayer(LayerMasks.GhostLayerIndex);
        }

        public void MoveToVerifiedCollisionLayer()
        {
            _queuedForCheck = false;
            SetLayer(LayerMasks.BlockLayerIndex);
        }

        private void SetLayer(int layer)
        {
            Collider[] colliders = GetComponentsInChildren<Collider>(true);
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].gameObject.layer = layer;
            }
            gameObject.layer = layer;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_queuedForCheck && machineCollisionChecker != null)
            {
                machineCollisionChecker.RegisterCollision(gameObject, other.gameObject, true);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (machineCollisionChecker != null)
            {
                machineCollisionChecker.RegisterCollision(gameObject, other.gameObject, false);
            }
        }
    }
}
