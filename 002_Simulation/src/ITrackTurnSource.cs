internal interface ITrackTurnSource
{
}
