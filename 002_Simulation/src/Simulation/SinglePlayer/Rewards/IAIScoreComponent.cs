/*
 * Single settable integer score for an AI bot.
 */
namespace Simulation.SinglePlayer.Rewards
{
	public interface IAIScoreComponent
	{
		int score { get; set; }
	}
}
