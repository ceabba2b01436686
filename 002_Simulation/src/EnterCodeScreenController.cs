/*
 * Drives a code-entry screen: SubmitCode hands the code to the injected validator with a success
 * and a failure callback, shows a loading overlay and drops input focus. Either callback removes
 * the overlay. On success a CodeResponseHandler captures the result and this controller, and the
 * screen's Confirm is given its ApplyResponse, which parses the result's message as JSON and
 * passes it to the injected progress store. Hide notifies the close listeners.
 */
using System.Collections.Generic;
using RoboCraft.MiniJSON;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;

internal sealed class EnterCodeScreenController : IComponent, IGuiScreenView
{
    public EnterCodeScreen Screen;

    private UnityEngine.GameObject _loadingScreen;

    /// <summary>
    /// Seeded with a shared no-op in the constructor, so Hide can invoke it without a null check
    /// even when no listener has been added.
    /// </summary>
    private System.Action _closeListeners;

    private Svelto.Factories.IGameObjectFactory _gameObjectFactory;

    private ICodeValidator _codeService;

    private IProgressStore _progressStore;

    private static System.Action _noOpListener;

    public EnterCodeScreenController()
    {
        if (_noOpListener == null) {
            _noOpListener = new System.Action(NoOp);
        }
        _closeListeners = _noOpListener;
    }

    /// <summary>
    /// Synchronized takes a lock on this instance, so concurrent add and remove calls cannot lose
    /// each other's change to the delegate chain.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddCloseListener(System.Action listener)
    {
        _closeListeners += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveCloseListener(System.Action listener)
    {
        _closeListeners -= listener;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public GuiScreens GetScreenType()
    {
        return GuiScreens.EnterCodeScreen;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsBlurred()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool HasBackground()
    {
        return false;
    }

    public void SetPaused(bool paused)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSaveable()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ScreenLayer GetLayer()
    {
        return default(ScreenLayer);
    }

    /// <summary>
    /// The setter is public for the injection container and the getter private, so only this class
    /// reads the factory, which builds the loading overlay.
    /// </summary>
    [Inject]
    public Svelto.Factories.IGameObjectFactory GameObjectFactory
    {
        private get {
            return _gameObjectFactory;
        }
        set {
            _gameObjectFactory = value;
        }
    }

    [Inject]
    public ICodeValidator CodeService
    {
        private get {
            return _codeService;
        }
        set {
            _codeService = value;
        }
    }

    [Inject]
    public IProgressStore ProgressStore
    {
        private get {
            return _progressStore;
        }
        set {
            _progressStore = value;
        }
    }

    public ScreenOpenResult Show()
    {
        Screen.Show();
        return default(ScreenOpenResult);
    }

    /// <summary>
    /// Listeners run after the screen is hidden, on every call, and the method always reports true.
    /// </summary>
    public bool Hide()
    {
        Screen.Hide();
        _closeListeners.Invoke();
        return true;
    }

    public bool IsActive()
    {
        if (Screen == null) {
            return false;
        }
        return Screen.IsActive();
    }

    /// <summary>
    /// Starts validation, then builds the loading overlay; OnCodeAccepted and OnCodeFailed are the
    /// two callbacks, and each removes the overlay.
    /// </summary>
    public void SubmitCode(string code)
    {
        CodeService.ValidateCode(
            code, 
            new System.Action<PromotionResult>(OnCodeAccepted), 
            new System.Action(OnCodeFailed));
        ShowLoadingScreen();
        // Deselects the focused element only when it carries a UIInput, clearing both the input's
        // flag and UICamera's selection so typing stops going to the field.
        if (UICamera.selectedObject != null) {
            UIInput component = UICamera.selectedObject.GetComponent<UIInput>();
            if (component != null) {
                component.isSelected = false;
                UICamera.selectedObject = null;
            }
        }
    }

    private void OnCodeAccepted(PromotionResult result)
    {
        // The handler keeps the result and this controller so ApplyResponse can run later, when
        // the screen's confirm action fires, not here.
        CodeResponseHandler instance = new CodeResponseHandler();
        instance.Payload = result;
        instance.Owner = this;
        HideLoadingScreen();
        Screen.Confirm(new System.Action(instance.ApplyResponse), instance.Payload.GetDetail());
        Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517067201), Fabric.EventAction.PlaySound, null, Screen.gameObject);
    }

    private void OnCodeFailed()
    {
        HideLoadingScreen();
    }

    private void ShowLoadingScreen()
    {
        if (_loadingScreen == null) {
            _loadingScreen = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517081440));
            _loadingScreen.name = ObfuscatedStrings.GetString(1517081419);
            _loadingScreen.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517081384));
            _loadingScreen.SetActive(true);
        }
    }

    private void HideLoadingScreen()
    {
        // Unity's bool conversion is false for a missing or destroyed object; the field is not
        // cleared, but once the object is destroyed Unity's null comparison treats it as null, so
        // the next ShowLoadingScreen builds a new overlay.
        if (_loadingScreen) {
            UnityEngine.Object.Destroy(_loadingScreen);
        }
    }

    private static void NoOp()
    {
    }

    private sealed class CodeResponseHandler
    {
        internal PromotionResult Payload;

        internal EnterCodeScreenController Owner;

        private static System.Action _noOpCallback;

        public CodeResponseHandler()
        {
        }

        internal void ApplyResponse()
        {
            // The as cast yields null when the message's JSON top level is not an object, and that
            // null is passed on to ApplyProgress unchanged.
            Dictionary<string, object> data = Json.Deserialize(Payload.GetMessage()) as Dictionary<string, object>;
            IProgressStore progressStore = Owner.ProgressStore;
            Dictionary<string, object> progress = data;
            System.Action callback;
            if ((callback = _noOpCallback) == null) {
                callback = (_noOpCallback = NoOp);
            }
            progressStore.ApplyProgress(progress, callback);
        }

        private static void NoOp()
        {
        }
    }
}
