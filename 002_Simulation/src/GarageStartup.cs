/// <summary>
/// Runs the garage start-up chain once its dependencies are injected. It requests cube info, stores
/// the result, and then asks for the persisted record. In the record callback it waits for the
/// camera rig, refreshes slots, then refreshes the view and shows the garage screen. It also loads
/// cube storage and requests premium status. Every step past the first runs from inside the
/// previous step's callback, so the order is fixed by the nesting.
/// </summary>
internal sealed class GarageStartup : IInjectionListener
{
    public GarageStartup()
    {
    }

    /// <summary>
    /// Fires once injection is complete, so RequestFactory and CubeTypes are already set here. A
    /// failed request goes to ErrorReporter2.ShowError, and then OnCubeInfoLoaded never runs.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        RequestFactory.Create<CubeInfoRequest>()
            .SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData>>(OnCubeInfoLoaded, ErrorReporter2.ShowError))
            .Execute();
    }

    private void OnCubeInfoLoaded(Svelto.DataStructures.ReadOnlyDictionary<CubeTypeID, BuildableItemData> cubes)
    {
        // The cube data is stored before anything else, so every later step in the chain can read
        // it.
        CubeTypes.SetCubeData(cubes);
        CoroutineRunner.RequestRecord(new System.Action<PersistedRecord>
        (
            (PersistedRecord record) =>
            {
                // Inside the record callback, the rig-loaded handler is registered, then cube
                // storage loads, then premium status is requested. The garage screen appears only
                // after the rig has loaded and the slot refresh has finished.
                Navigator.WhenLoaded(new System.Action(() =>
                {
                    UiActions.RefreshSlots(new System.Action(() =>
                    {
                        UiActions.RefreshView();
                        ScreenManager.ShowScreen(GuiScreens.Garage);
                        return;
                    }
                    ));
                    return;
                }
                ));
                ModalService.Load(null);
                LoadingScreen.RequestPremiumStatus(true);
                return;
            }
        ));
    }

    [Svelto.IoC.Inject]
    internal CameraRig Navigator
    {
        private get
        {
            return navigator;
        }

        set
        {
            navigator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ICubeStorage ModalService
    {
        private get
        {
            return modalService;
        }

        set
        {
            modalService = value;
        }
    }

    [Svelto.IoC.Inject]
    internal PremiumTimeManager LoadingScreen
    {
        private get
        {
            return loadingScreen;
        }

        set
        {
            loadingScreen = value;
        }
    }

    [Svelto.IoC.Inject]
    internal GameSessionState ScreenManager
    {
        private get
        {
            return screenManager;
        }

        set
        {
            screenManager = value;
        }
    }

    [Svelto.IoC.Inject]
    internal CoroutineRunner CoroutineRunner
    {
        private get
        {
            return coroutineRunner;
        }

        set
        {
            coroutineRunner = value;
        }
    }

    [Svelto.IoC.Inject]
    internal LoadingIndicator SoundPlayer
    {
        private get
        {
            return soundPlayer;
        }

        set
        {
            soundPlayer = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ProfileStore UiActions
    {
        private get
        {
            return uiActions;
        }

        set
        {
            uiActions = value;
        }
    }

    [Svelto.IoC.Inject]
    internal Svelto.ServiceLayer.IServiceRequestFactory RequestFactory { private get; set; }

    [Svelto.IoC.Inject]
    internal CubeTypeRepository CubeTypes { private get; set; }

    private CameraRig navigator;
    private ICubeStorage modalService;
    private PremiumTimeManager loadingScreen;
    private GameSessionState screenManager;
    private CoroutineRunner coroutineRunner;
    private LoadingIndicator soundPlayer;
    private ProfileStore uiActions;
}
