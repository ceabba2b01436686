/*
 * Chat screen state for battle: the constructor fixes the mode to InBattle, and the minimized
 * preference always reads false. Once the social layer is ready, the base setup runs first and
 * clan info is requested after it.
 */
using Svelto.IoC;

internal sealed class LevelStartState: SocialChatBase, IInjectionListener
{ 
    private ChatCommandRegistrar _gameObjectUtils;
    
    public LevelStartState(): base(true)
    {
        currentMode = ChatScreenMode.InBattle;
    }

    [Inject]
    internal ChatCommandRegistrar LevelStateProvider
    {
        private get { return _gameObjectUtils; }
        set { _gameObjectUtils = value; }
    }

    public override void OnViewReady() { }
    
    protected override bool ReadMinimizedPreference()
    {
        return false;
    }

    protected override void OnSocialReady()
    {
        base.OnSocialReady();
	    RequestClanInfo(OnClanInfoReceived);
    }

    public override void OnViewDestroyed() {}
}
