internal interface ISimulationPart
{
}
