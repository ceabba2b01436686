using Services.Web.Photon;
using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class JoinBrawlCommand : ICommand
{
	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal CommandBuilder Commands { private get; set; }

	public void Execute()
	{
		RequestFactory.Create<BrawlRequest>().SetAnswer(new ServiceAnswer<GetBrawlRequestResult>(delegate(GetBrawlRequestResult result)
		{
			if (result.BrawlParameters.IsLocked || result.Details == null)
			{
				return;
			}
			BrawlJoinCommand command = Commands.Build<BrawlJoinCommand>();
			command.SetGameMode(result.Details.GameMode);
			command.Execute();
		}, ErrorReporter2.ShowError)).Execute();
	}
}
