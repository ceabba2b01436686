/*
 * Decides which cube types may be displayed for a category. A type passes only if it is active,
 * belongs to that category, and has build-mode visibility of 0 or All. IsCubeFilteredOut returns
 * false for every input.
 */
using Svelto.IoC;

internal sealed class CubeVisibilityFilter : CubeFilterBase
{
    public CubeVisibilityFilter()
    {
    }

    [Inject]
    internal ConfigProvider CubeRegistry { private get; set; }

    public bool IsCubeFilteredOut(CubeTypeID id, CubeCategory category)
    {
        return false;
    }

    public bool CanDisplay(CubeTypeID id, CubeCategory category)
    {
        if (CubeRegistry.TryGetCubeTypeData(id).active && CubeRegistry.TryGetCubeTypeData(id).cubeData.category == category)
        {
            if (CubeRegistry.GetBuildModeVisibility(id) == 0 || CubeRegistry.GetBuildModeVisibility(id) == BuildVisibility.All)
            {
                return true;
            }
        }
        return false;
    }
}
