namespace Simulation
{
	public interface InputState
	{
		float forwardAxis { get; }
		float horizontalAxis { get; }
	}
}
