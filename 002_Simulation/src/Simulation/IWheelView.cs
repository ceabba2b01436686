namespace Simulation
{
	internal interface IWheelView
	{
	}
}
