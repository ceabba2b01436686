namespace Simulation
{
	internal interface ISkiGraphicsState
	{
	}
}
