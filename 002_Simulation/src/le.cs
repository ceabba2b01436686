using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class le : ICommand
{
	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	public void Execute()
	{
		((IServiceRequestFactory)RequestFactory).Create<IGetFriendRequest>().SetAnswer(new ServiceAnswer(delegate
		{
			SocialCache.Entries = null;
		}, ErrorReporter2.ShowError)).Execute();
	}
}
