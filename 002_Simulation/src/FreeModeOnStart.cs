/*
 * Social view base that puts the purchase flow back into Free mode whenever the social view is
 * toggled open. Its view-ready and view-destroyed hooks do nothing.
 */
using Svelto.IoC;

internal sealed class FreeModeOnStart : SocialChatBase, IInjectionListener
{
    public FreeModeOnStart() : base(true)
    {
    }

    [Inject]
    internal ChatCommandRegistrar SceneState
    {
        private get
        {
            return this.sceneState;
        }
        set
        {
            this.sceneState = value;
        }
    }

    [Inject]
    public IPurchaseFlow ModeService
    {
        private get
        {
            return this.modeService;
        }
        set
        {
            this.modeService = value;
        }
    }

    public override void OnViewReady()
    {
    }

    protected override void OnViewToggled()
    {
        base.OnViewToggled();
        if (this.IsSocialViewOpen())
        {
            this.EnsureFreeMode();
        }
    }

    public void EnsureFreeMode()
    {
        // Reset is called only when the mode is not already Free, so toggling the view while in
        // Free mode leaves the flow untouched.
        if (this.ModeService.GetMode() != Mode.Free)
        {
            this.ModeService.Reset();
        }
    }

    public override void OnViewDestroyed()
    {
    }

    private ChatCommandRegistrar sceneState;

    private IPurchaseFlow modeService;
}
