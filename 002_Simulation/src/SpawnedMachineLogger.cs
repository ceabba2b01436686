using Svelto.Command;

internal sealed class SpawnedMachineLogger : ICommand
{
	public void Execute()
	{
	}
}
