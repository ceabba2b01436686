using UnityEngine;

namespace Mothership
{
    internal sealed class GhostCube : MonoBehaviour
    {
        public CubeTypeID currentCube;
        public Byte3 finalGridPos;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 cubeUp = Vector3.up;
        public ICubeCaster cubeCaster;

        [Svelto.IoC.Inject]
        internal GhostCubeProvider ghostCubeProvider { private get; set; }

        void Start()
        {
            ghostCubeProvider.NotifyGhostCube(this);
        }

        public Quaternion GetFinalCubeRotation()
        {
            return rotation;
        }
    }
}
