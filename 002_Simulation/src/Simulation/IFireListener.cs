namespace Simulation
{
	internal interface IFireListener
	{
	}
}
