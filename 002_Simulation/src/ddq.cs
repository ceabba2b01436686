using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ddq : IInjectableCommand<NameValuePair>
{
	private NameValuePair _invitation;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	public ICommand Inject(NameValuePair invitation)
	{
		_invitation = invitation;
		return this;
	}

	public void Execute()
	{
		ILogoutRequest request = ((IServiceRequestFactory)RequestFactory).Create<ILogoutRequest>();
		request.Inject(_invitation.first);
		request.SetAnswer(new ServiceAnswer(delegate
		{
			if (SocialCache.resultCache != null)
			{
				SocialCache.resultCache.Remove(_invitation.first);
			}
		}, ErrorReporter2.ShowError)).Execute();
	}
}
