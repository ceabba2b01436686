namespace Simulation
{
	internal interface IMachineInputSource
	{
	}
}
