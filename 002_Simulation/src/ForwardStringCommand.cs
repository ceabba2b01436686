/*
 * Command that keeps text from WithText and passes it to the injected chat service's ShowNotice on
 * Execute. If WithText was not called first, null is passed.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ForwardStringCommand : ICommand
{
	private string message;

	private SocialChatBase stringService;

	[Inject]
	internal SocialChatBase StringService
	{
		private get
		{
			return stringService;
		}
		set
		{
			stringService = value;
		}
	}

	public ICommand WithText(string text)
	{
		message = text;
		return this;
	}

	public void Execute()
	{
		StringService.ShowNotice(message);
	}
}
