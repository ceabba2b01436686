internal enum CubeRecycleState
{
    Normal,
    NotRecyclable
}
