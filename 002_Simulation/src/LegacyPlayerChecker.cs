using Svelto.IoC;

internal sealed class LegacyPlayerChecker
{
	private const uint FirstPlayerLevel = 1u;

	[Inject]
	internal PlayerProgressSource PlayerProgress { private get; set; }

	public bool IsLegacyPlayer()
	{
		return PlayerProgress.GetCurrentPlayerLevelInfo().First > FirstPlayerLevel;
	}
}
