/*
 * Drives a brawl button from a view that is loaded through the service layer. Bind must run first:
 * it stores the button and shows it locked with bonus rewards hidden. When the framework is ready,
 * OnFrameworkInitialized builds the view, binds it to the button, subscribes to brawl state
 * changes and starts the first load. On success a load reads the lock, level and bonus values from
 * the view to switch button parts on or off, and on failure it offers a retry. StartBrawl and
 * OpenBrawlDetails are the user actions.
 */
using Mothership.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;
using UnityEngine;

internal sealed class BrawlButtonPresenter
:   IWaitForFrameworkInitialization
{
    // Fields
    private BrawlButton _button;
    private BrawlView _view;
    private BrawlModel _model;
    private IServiceRequestFactory _requestFactory;
    private LoadingIndicator _loadingIndicator;
    private ShortCutService _screenService;
    private IContainer _container;
    private BrawlModelProvider _brawlService;
    private GameModeSelector _playerInfo;
    private CommandBuilder _commandFactory;

    [Inject]
    internal IServiceRequestFactory RequestFactory
    {
        private get
        {
            return this._requestFactory;
        }
        set
        {
            this._requestFactory = value;
        }
    }


    [Inject]
    internal LoadingIndicator LoadingIndicator
    {
        private get
        {
            return this._loadingIndicator;
        }
        set
        {
            this._loadingIndicator = value;
        }
    }

    [Inject]
    internal ShortCutService ScreenService
    {
        private get
        {
            return this._screenService;
        }
        set
        {
            this._screenService = value;
        }
    }

    [Inject]
    internal IContainer Container
    {
        private get
        {
            return this._container;
        }
        set
        {
            this._container = value;
        }
    }

    [Inject]
    internal BrawlModelProvider BrawlService
    {
        private get
        {
            return this._brawlService;
        }
        set
        {
            this._brawlService = value;
        }
    }


    [Inject]
    internal GameModeSelector PlayerInfo
    {
        private get
        {
            return this._playerInfo;
        }
        set
        {
            this._playerInfo = value;
        }
    }

    [Inject]
    internal CommandBuilder CommandFactory
    {
        private get
        {
            return this._commandFactory;
        }
        set
        {
            this._commandFactory = value;
        }
    }

    // Methods
    public void Bind(BrawlButton button)
    {
        // The button shows as locked until a load reports otherwise, so it can't be clicked before
        // its data arrives.
        this._button = button;
        this.SetLocked(true);
        this.ShowBonusRewards(false);
    }

    public void OnFrameworkInitialized()
    {
        this._view = new BrawlView(this.RequestFactory);

        BrawlViewBinder binder = new BrawlViewBinder();
        // The binder gets its dependencies from the container before Bind uses it.
        this.Container.Inject<BrawlViewBinder>(binder);

        binder.Bind(this._button, this._view);


        this._view.SetFallbackImage(this._button.fallbackBrawlImage);
        this._model = this.BrawlService.CreateHandler();
        // Later state changes arrive through this subscription, while the first load is started
        // directly below.
        this._model.Subscribe<TeamComponent, int, bool>(new Action<int, bool>(this.OnBrawlStateChanged), null);
        this.LoadBrawl();
    }

    private void OnBrawlStateChanged(int id, bool isLocked)
    {
        // A lock disables the button at once with no server round trip, and an unlock reloads so
        // the unlocked parts get fresh values.
        this._view.Refresh();
        if (isLocked)
        {
            this.SetLocked(true);
        }
        else
        {
            this.LoadBrawl();
        }
    }

    private void LoadBrawl()
    {
        // The same string key goes to ShowLoadingScreen and to both HideLoadingScreen calls, so
        // the success path and the failure path each close the indicator opened here.
        this.LoadingIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517036550), false);


        this._view
            .Load(
                delegate
                {
                    this.LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517036550));

                    // Slot 0 decides the layout, and slots 1 and 10 are read only when the button
                    // is unlocked, so a locked result leaves the bonus objects as they were. For
                    // example, slot 1 = 3 shows the bonus rewards and 0 hides them.
                    bool isLocked = this._view.GetValue<bool>(0);
                    this.SetLocked(isLocked);
                    if (!isLocked)
                    {
                        int levelRequired = this._view.GetValue<int>(1);
                        this.ShowBonusRewards(levelRequired > 0);
                        bool showBonuses = this._view.GetValue<bool>(10);
                        this.ShowBonusAdvice(showBonuses);
                    }
                },
                new Action<ServiceBehaviour>(this.OnLoadFailed));
    }

    private void OnLoadFailed(ServiceBehaviour behaviour)
    {
        this.LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517036550));

        // The dialog's retry action runs LoadBrawl again, which shows the loading screen anew. The
        // other action does nothing and leaves the button in its last state.
        ErrorReporter2.ShowError(
            new ErrorDialogData(
                ObfuscatedStrings.GetString(1517037548),
                ObfuscatedStrings.GetString(1517037518),
                Localization.Get(ObfuscatedStrings.GetString(1517078120)),
                Localization.Get(ObfuscatedStrings.GetString(1517074627)),
                new Action(this.LoadBrawl),
                delegate
                {
                }),
            null,
            true);
    }

    private void SetLocked(bool isLocked)
    {
        this._button.lockedGameObject.SetActive(isLocked);
        this._button.unlockedGameObject.SetActive(!isLocked);
        this._button.detailsButton.gameObject.SetActive(!isLocked);
        // Turning off the collider blocks clicks on a locked button, and unlocking turns it back
        // on.
        this.SetInteractable(!isLocked);
    }

    private void ShowBonusAdvice(bool show)
    {
        // Every advice label gets the same visibility, and an empty array changes nothing.
        for (int i = 0; i < this._button.bonusAdviceLabels.Length; i++)
        {
            this._button.bonusAdviceLabels[i].SetActive(show);
        }
    }

    private void SetInteractable(bool interactable)
    {
        this._button.GetComponent<Collider>().enabled = interactable;
    }

    private void ShowBonusRewards(bool show)
    {
        this._button.bonusCrateImage.SetActive(show);
        this._button.bonusCrateQuantity.SetActive(show);
        this._button.bonusSeasonXP.SetActive(show);
    }

    public void StartBrawl()
    {
        BrawlJoinCommand brawlJoinCommand = this.CommandFactory.Build<BrawlJoinCommand>();
        // Needs the view created in OnFrameworkInitialized. The game mode comes from view slot 9
        // and is handed to the join command before it runs.
        GameModeType gameModeType = this._view.GetValue<GameModeType>(9);
        brawlJoinCommand.SetGameMode(gameModeType);
        brawlJoinCommand.Execute();
    }

    public void OpenBrawlDetails()
    {
        this.ScreenService.OpenScreen(GuiScreens.BrawlDetails);
    }
}
