internal interface ITrackScreenVisibility
{
}
