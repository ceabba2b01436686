internal interface CubeFilterBase
{
    bool CanDisplay(CubeTypeID id, CubeCategory category);
}
