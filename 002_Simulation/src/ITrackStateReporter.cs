internal interface ITrackStateReporter
{
}
