internal interface TrackComponent
{
}
