using Svelto.Command;
using Svelto.IoC;

internal sealed class ClanJoinFlow : IInjectableCommand<string>
{
	private string _clanName;

	[Inject]
	internal SocialChatBase Chat { private get; set; }

	[Inject]
	internal IClanRefresher ClanRefresher { private get; set; }

	public ICommand Inject(string clanName)
	{
		_clanName = clanName;
		return this;
	}

	public void Execute()
	{
		Chat.SetClanName(_clanName);
		ClanRefresher.EnableRefresh();
	}
}
