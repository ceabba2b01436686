internal interface ITrackCarryMass
{
}
