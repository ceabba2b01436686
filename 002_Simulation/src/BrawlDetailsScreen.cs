/*
 * Screen controller for the brawl details view. It gives the GUI manager fixed settings, shows or
 * hides the view by toggling its GameObject, and on framework initialization binds a new BrawlView
 * to the details view through an injected BrawlDetailsBinder, then loads it behind a loading
 * indicator. SetDetailsView must be called before OnFrameworkInitialized, Show or Hide, because
 * they use the view without a null check; only IsActive checks it. A brawl-model subscription
 * keyed on TeamComponent runs GetDungeonData for each request it passes. A localization callback,
 * added at initialization and removed on framework destruction, reruns the load whenever the
 * language changes.
 */
using System;
using System.Collections;
using Mothership.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class BrawlDetailsScreen : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization,
    Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    BrawlView _brawlView;
    BrawlModel _brawlModel;
    BrawlDetailsView _brawlDetailsView;

    BrawlDetailsView view
    {
        get
        {
            return _brawlDetailsView;
        }
    }

    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    internal ShortCutService ScreenManager { private get; set; }

    [Inject]
    internal IContainer Container { private get; set; }

    [Inject]
    internal BrawlModelProvider BrawlModelProvider { private get; set; }

    [Inject]
    internal CommandBuilder CommandFactory { private get; set; }

    [Inject]
    internal LoadingIndicator LoadingOverlay { private get; set; }

    public bool IsOverlay { get { return false; } }

    public bool HideBottomBarOnShow { get { return false; } }

    public bool HideTopBarOnShow
    {
        get
        {
            return true;
        }
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.BrawlDetails;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.FullScreenInterface;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Delegate.Remove matches by target and method, so this fresh delegate unhooks the handler
        // added in OnFrameworkInitialized. Without this, the static onLocalize would keep
        // referencing the screen and keep calling RefreshCanvas after teardown.
        Localization.onLocalize = (Localization.OnLocalizeNotification)Delegate.Remove(Localization.onLocalize, new Localization.OnLocalizeNotification(this.RefreshCanvas));
    }

    internal void SetDetailsView(BrawlDetailsView view)
    {
        this._brawlDetailsView = view;
    }

    public void SetActiveState(bool active)
    {
    }

    public bool IsActive()
    {
        // Returns false until SetDetailsView has supplied a view.
        return this.view != null && this.view.gameObject.activeSelf;
    }

    public ScreenOpenResult Show()
    {
        this.view.gameObject.SetActive(true);

        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        this.view.gameObject.SetActive(false);

        return true;
    }

    public void OnFrameworkInitialized()
    {
        // The BrawlView must exist before the binder and RefreshCanvas use it, so it is created
        // first.
        _brawlView = new BrawlView(ServiceRequestFactory);

        var utilitService = new BrawlDetailsBinder();

        Container.Inject(utilitService);

        utilitService.SetDescriptionItem(view, _brawlView);

        // First load of the brawl data. The loading screen shown inside stays up until one of
        // BrawlView.Load's callbacks hides it.
        this.RefreshCanvas();

        _brawlView.SetFallbackImage(view.fallbackBrawlImage);

        _brawlModel = BrawlModelProvider.CreateHandler();

        _brawlModel.Subscribe<TeamComponent, int, bool>((int requestID, bool isPrivate) =>
        {
            // Each model notification starts its own coroutine, so two quick requests can overlap.
            TaskRunner.Instance.Run(GetDungeonData(requestID, isPrivate));
        }, null);

        Localization.onLocalize = (Localization.OnLocalizeNotification)Delegate.Combine(Localization.onLocalize, new Localization.OnLocalizeNotification(this.RefreshCanvas));
    }

    /// <summary>
    /// Refreshes the view, waits for the language load to finish, then reloads the canvas only when
    /// the request is not private.
    /// </summary>
    IEnumerator GetDungeonData(int requestID, bool isPrivate)
    {
        this._brawlView.Refresh();

        yield return BrawlLoaders.LoadLanguage(ServiceRequestFactory, LoadingOverlay);

        if (!isPrivate)
            RefreshCanvas();
    }

    private void RefreshCanvas()
    {
        // The same key string is used to show the loading screen and to hide it in both callbacks
        // below; if they differ, the overlay never closes.
        LoadingOverlay.ShowLoadingScreen(ObfuscatedStrings.GetString(1517036550), false);

        _brawlView.Load(
            () =>
            {
                LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517036550));
            },
            (sb) =>
            {
                LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517036550));

                // The dialog text ends with this type's name. One action reruns RefreshCanvas and
                // the other does nothing, so a failing load can be retried any number of times.
                ErrorReporter2.ShowError(new ErrorDialogData(
                    ObfuscatedStrings.GetString(1517037123),
                    ObfuscatedStrings.GetString(1517037094) + GetType().Name,
                    Localization.Get(ObfuscatedStrings.GetString(1517078120)),
                    Localization.Get(ObfuscatedStrings.GetString(1517074627)),
                    new Action(RefreshCanvas),
                    new Action(() => { })), null, true);
            });
    }

    internal void OpenEnterPlanetDialogue()
    {
        // Same lock-and-show steps as StartEnterPlanetFlow, without building the join command.
        RefreshPlanet();
    }

    internal void StartEnterPlanetFlow()
    {
        // Navigation is locked before the dialogue opens, so the user cannot move to another
        // screen while joining.
        ScreenManager.SetLocked(true);

        ScreenManager.ShowImmediately(GuiScreens.EnterPlanetDialogue);

        var command = this.CommandFactory.Build<BrawlJoinCommand>();

        // The game mode handed to the join command is read from the brawl view under key 9.
        var gmt = _brawlView.GetValue<GameModeType>(9);

        command.SetGameMode(gmt);

        command.Execute();
    }

    private void RefreshPlanet()
    {
        ScreenManager.SetLocked(true);

        ScreenManager.ShowImmediately(GuiScreens.EnterPlanetDialogue);
    }
}
