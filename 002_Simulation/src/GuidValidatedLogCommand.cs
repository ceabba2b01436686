using Svelto.Command;
using Svelto.IoC;

internal sealed class GuidValidatedLogCommand : ICommand
{
	[Inject]
	internal SessionData Session { private get; set; }

	public void Execute()
	{
		Utility.Console.Log("Game " + Session.GetSessionName() + " validated");
	}
}
