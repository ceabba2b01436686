using Svelto.IoC;

internal sealed class PlayerProgressSource : IInjectionListener
{
	private readonly UintPair _levelInfo = new UintPair();

	[Inject]
	internal GameStateService PlayerLevel { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		PlayerLevel.AddChangedListener(OnPlayerLevelChanged);
	}

	public UintPair GetCurrentPlayerLevelInfo()
	{
		return _levelInfo;
	}

	private void OnPlayerLevelChanged(uint level)
	{
		_levelInfo.First = level;
	}
}
