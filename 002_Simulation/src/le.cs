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
			SocialCache.resultCache = null;
		}, ErrorReporter2.ShowError)).Execute();
	}
}
