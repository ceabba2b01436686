/*
 * Answers two build questions about a cube type from the injected config provider. Availability is
 * only the unlock state, whatever the category. Buildability requires the type to be active, to
 * belong to the requested category, and to have Tutorial or All build visibility.
 */
using Svelto.IoC;

    sealed class CubeBuildRules : CubeFilterBase
    {
        [Inject]
        internal ConfigProvider CubeDataProvider { private get; set; }

        public bool IsCubeTypeAvailable(CubeTypeID cubeType, CubeCategory category)
        {
            return CubeDataProvider.ContainsCubeTypeId(cubeType);
        }

        public bool CanDisplay(CubeTypeID cubeType, CubeCategory category)
        {
            // Active and category must both hold before visibility is checked; any failure falls
            // through to false.
            if (CubeDataProvider.TryGetCubeTypeData(cubeType).active && CubeDataProvider.TryGetCubeTypeData(cubeType).cubeData.category == category)
            {
                if (CubeDataProvider.GetBuildModeVisibility(cubeType) == BuildVisibility.Tutorial || CubeDataProvider.GetBuildModeVisibility(cubeType) == BuildVisibility.All)
                {
                    return true;
                }
            }

            return false;
        }
    }
