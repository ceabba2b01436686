/*
 * Single read-only bot name string.
 */
namespace Simulation.SinglePlayer.AlignmentRectifier
{
	public interface IAIBotNameComponent
	{
		string botName { get; }
	}
}
