internal interface ITrackLevelReceiver
{
}
