internal interface IWorldSwitchListener
{
	bool FadeIn { get; }

	int Priority { get; }

	float Duration { get; }

	void Execute(WorldSwitchMode worldSwitchMode);
}
