/// <summary>
/// When executed, clears the clan name on the injected SocialChatBase by setting it to null;
/// SessionService must be injected before Execute is called.
/// </summary>
internal sealed class ResetSessionCommand2 : Svelto.Command.ICommand {
    private SocialChatBase sessionService;

    [Svelto.IoC.Inject]
    internal SocialChatBase SessionService {
        private get {
            return sessionService;
        }
        set {
            sessionService = value;
        }
    }

    public ResetSessionCommand2() {
    }

    public void Execute() {
        this.SessionService.SetClanName(null);
    }
}
