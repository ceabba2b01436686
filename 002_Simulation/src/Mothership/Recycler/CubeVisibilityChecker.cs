using Svelto.IoC;

namespace Mothership.Recycler
{
    internal sealed class CubeVisibilityChecker
    {
        [Inject]
        internal ConfigProvider cubeList { private get; set; }

        public bool ShowInRecyclingTab(CubeTypeID cubeID, CubeCategory category)
        {
            CubeTypeData cube = cubeList.TryGetCubeTypeData(cubeID);
            return cube != null && cube.cubeData.category == category;
        }
    }
}
