/*
 * Stores an integer AI score as a plain get/set value with no checks.
 */
using Simulation.SinglePlayer.Rewards;

internal sealed class SensorComponent : IAIScoreComponent
{
	public int score
	{
		get
		{
			return this.scoreValue;
		}
		set
		{
			this.scoreValue = value;
		}
	}

	private int scoreValue;
}
