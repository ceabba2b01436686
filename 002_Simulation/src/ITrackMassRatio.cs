internal interface ITrackMassRatio
{
}
