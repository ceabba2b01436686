using UnityEngine;

namespace Mothership
{
    internal sealed class GhostCube : MonoBehaviour
    {
        public CubeTypeID currentCube;
        public Byte3 finalGridPos;
        public Quaternion rotation = Quaternion.identity;

        public Quaternion GetFinalCubeRotation()
        {
            return rotation;
        }
    }
}
