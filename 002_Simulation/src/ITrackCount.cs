internal interface ITrackCount
{
}
