internal interface ITrackMovementState
{
}
