/*
 * Presents the build-mode screen to the GUI framework. Fixed answers describe the screen:
 * top-level, not modal, not full-screen, top bar off-screen and build shortcuts. Opening, closing,
 * premium state and activity are passed on to the injected BuildModeScreenService. It also answers
 * PlayMaker premium queries from the injected PremiumTimeManager. Both services arrive by property
 * injection, so every forwarding method needs injection to have run first.
 */
using System;
using PlayMaker;
using Svelto.IoC;

internal sealed class BuildModeComponent : Svelto.ES.Legacy.IComponent, IGuiScreenView, ITutorialNodeRegistrar, IPlayMakerRegistrar
{
    BuildModeScreenService _premiumService;
    PremiumTimeManager _playerProfile;

    void ITutorialNodeRegistrar.RegisterNodes(Action<Action<PlayMakerCommandContext>, Type> register)
    {
    }

    void IPlayMakerRegistrar.RegisterRequests(Action<Type, Action<IPlayMakerDataRequest>> register)
    {
        // The handler builds the result from PlayerProfile rather than PremiumService, assigns it
        // to the request and only then executes the request.
        register(typeof(GetPlayerIsPremiumRequest), request =>
        {
            request.AssignResults<GetPlayerIsPremiumRequestResult>(new GetPlayerIsPremiumRequestResult(PlayerProfile.IsPremium()));
            request.Execute();
        });
    }

    [Inject]
    internal BuildModeScreenService PremiumService
    {
        private get { return _premiumService; }
        set { _premiumService = value; }
    }

    [Inject]
    internal PremiumTimeManager PlayerProfile
    {
        private get { return _playerProfile; }
        set { _playerProfile = value; }
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.BuildMode;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.BuildShortCuts;
    }

    public bool IsModal()
    {
        return false;
    }

    public bool IsTopLevel()
    {
        return true;
    }

    public void SetPremiumStatus(bool isPremium)
    {
        PremiumService.SetPremiumStatus(isPremium);
    }

    public bool IsFullScreen()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return default(ScreenLayer);
    }

    public ScreenOpenResult Show()
    {
        return PremiumService.OpenScreen();
    }

    bool IGuiScreenView.Hide()
    {
        return PremiumService.CloseScreen();
    }

    public bool IsPremium()
    {
        return PremiumService.IsPremium();
    }

    public bool IsActive()
    {
        // Unlike the other forwarding methods, this one tolerates a service that has not been
        // injected yet and reports the screen as inactive.
        if (PremiumService == null)
            return false;

        return PremiumService.IsActive();
    }
}
