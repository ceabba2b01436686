internal enum CubeRecycleState
{
    Normal
}
