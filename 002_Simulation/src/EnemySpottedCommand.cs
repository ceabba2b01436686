using Svelto.Command;
using Svelto.IoC;

internal sealed class EnemySpottedCommand : ICommand
{
	[Inject]
	internal TargetingService PlayerIdProvider { private get; set; }

	[Inject]
	internal IStatsService Stats { private get; set; }

	public void Execute()
	{
		Stats.AddStat(PlayerIdProvider.GetLocalPlayerId(), InGameStatId.Spot, 1);
	}
}
