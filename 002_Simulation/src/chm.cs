using Svelto.Command;

internal sealed class chm : ICommand
{
	public void Execute()
	{
	}
}
