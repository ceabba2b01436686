using Svelto.Command;

internal sealed class GuidValidatedLogCommand : ICommand
{
	public void Execute()
	{
	}
}
