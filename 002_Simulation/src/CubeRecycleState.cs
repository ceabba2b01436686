internal interface CubeRecycleState
{
}
