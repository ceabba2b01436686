/*
 * Three settable floats: auto-heal start time, heal rate and respawn time.
 */
namespace Simulation.SinglePlayer
{
	public interface IAutoRegenHealDataComponent
	{
		float startAutoHealTime { get; set; }

		float autoHealRate { get; set; }

		float respawnTime { get; set; }
	}
}
