using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class dsh : IInjectableCommand<UploadText>
{
	private UploadText _invitation;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal CommandBuilder Commands { private get; set; }

	public ICommand Inject(UploadText invitation)
	{
		_invitation = invitation;
		return this;
	}

	public void Execute()
	{
		IClanInfoRequest2 request = ((IServiceRequestFactory)RequestFactory).Create<IClanInfoRequest2>();
		request.Inject(_invitation.Title);
		request.SetAnswer(new ServiceAnswer<ClanMemberSnapshot>(delegate(ClanMemberSnapshot snapshot)
		{
			Commands.Build<ClanJoinFlow>().Inject(snapshot.clanInfo.ClanName).Execute();
		}, ErrorReporter2.ShowError)).Execute();
	}
}
