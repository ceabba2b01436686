namespace Simulation
{
	internal enum OverclockerAnimationState
	{
		Ready,
		LevelUp,
		LevelUpReset
	}
}
