using System.Collections;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    abstract class CubeLauncher : MonoBehaviour
    {
        public float launchDuration = 0.15f;

        protected Int3 _destinationCubeGridPos;
        protected Int3 _destinationAdjacentGridPos;
        protected Quaternion _destinationCubeRotation;
        protected GhostCube _ghostCube;

        [Inject]
        internal BlockPool machineBuilder { private protected get; set; }

        [Inject]
        internal CollisionResolver machineCollisionChecker { private protected get; set; }

        public void FireCubeLauncher(GhostCube ghostCube, Int3 destinationGridPos, Int3 destinationAdjacentGridPos, Quaternion destinationRotation)
        {
            _ghostCube = ghostCube;
            _destinationCubeGridPos = destinationGridPos;
            _destinationAdjacentGridPos = destinationAdjacentGridPos;
            _destinationCubeRotation = destinationRotation;
            ActuallyFireCubeLauncher();
        }

        protected abstract void ActuallyFireCubeLauncher();

        protected void AddCubeLaunchTweener(GameObject cube)
        {
            StartCoroutine(LaunchCube(cube.transform));
        }

        IEnumerator LaunchCube(Transform cubeTransform)
        {
            Vector3 targetPosition = cubeTransform.position;
            Vector3 targetScale = cubeTransform.localScale;
            Vector3 startPosition = transform.position;
            float elapsed = 0f;
            while (elapsed < launchDuration && cubeTransform != null)
            {
                float t = elapsed / launchDuration;
                cubeTransform.position = Vector3.Lerp(startPosition, targetPosition, t);
                cubeTransform.localScale = Vector3.Lerp(Vector3.zero, targetScale, t);
                elapsed += Time.deltaTime;
                yield return null;
            }
            if (cubeTransform != null)
            {
                cubeTransform.position = targetPosition;
                cubeTransform.localScale = targetScale;
            }
        }
    }
}
