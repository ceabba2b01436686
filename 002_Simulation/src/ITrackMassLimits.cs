internal interface ITrackMassLimits
{
}
