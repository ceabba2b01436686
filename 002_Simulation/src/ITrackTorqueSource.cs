internal interface ITrackTorqueSource
{
}
