/*
 * Read-only player, team and machine ids for an AI bot.
 */
namespace Simulation.SinglePlayer
{
	public interface IAIBotIdDataComponent
	{
		int playerId { get; }

		int teamId { get; }

		int machineId { get; }
	}
}
