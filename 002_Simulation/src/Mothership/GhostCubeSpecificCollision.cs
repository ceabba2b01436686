/*
 * Awake enables the regular colliders and disables the ghost ones, and SwitchToGhostCubeColliders
 * swaps them; no call switches back.
 */
using UnityEngine;

namespace Mothership
{
    internal class GhostCubeSpecificCollision : MonoBehaviour
    {
        public GameObject regularColliders;
        public GameObject ghostCubeColliders;

        void Awake()
        {
            regularColliders.SetActive(true);
            ghostCubeColliders.SetActive(false);
        }

        public void SwitchToGhostCubeColliders()
        {
            ghostCubeColliders.SetActive(true);
            regularColliders.SetActive(false);
        }
    }
}
