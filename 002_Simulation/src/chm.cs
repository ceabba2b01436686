using Svelto.Command;

internal sealed class chm : ICommand
{
	public void Execute()
	{
		ErrorReporter.LogWarning(GetType().Name, "the last game was quit; no block time is in force", null, null);
	}
}
