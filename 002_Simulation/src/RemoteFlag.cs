using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class RemoteFlag {
    private bool _enabled;
    private bool _loaded;
    private IServiceRequestFactory _requestFactory;

    private event Action onLoaded = delegate { };
    private event Action<bool> onValueChanged = delegate { };

    // Initializes a new instance of the RemoteFlag class.
    public RemoteFlag() {
        _enabled = true;
    }

    // Gets or sets the service request factory.
    [Inject]
    internal IServiceRequestFactory RequestFactory {
        private get {
            return _requestFactory;
        }
        set {
            _requestFactory = value;
        }
    }

    // Requests the stored value of the setting.
    public void Load(IServiceRequestFactory factory) {
        IServiceRequest request = factory.Create<IPlayerInfoRequest>().SetAnswer(new ServiceAnswer<ToggleState>(OnLoadSucceeded, OnLoadFailed));
        request.Execute();
    }

    // Method called when the service request is completed.
    private void OnLoadSucceeded(ToggleState state) {
        _enabled = state.isEnabled;
        NotifyLoaded();
    }

    // Method called when the service request is failed.
    private void OnLoadFailed(ServiceBehaviour behaviour) {
        ErrorReporter2.ShowError(behaviour);
        NotifyLoaded();
    }

    private void NotifyLoaded() {
        _loaded = true;
        onLoaded();
        onValueChanged(_enabled);
    }

    // Queues an action to be executed after preferences are loaded.
    internal void WhenLoaded(Action action) {
        if (_loaded) {
            action();
        } else {
            onLoaded += action;
        }
    }

    // Adds an action to be executed when the setting changes.
    internal void SubscribeValue(Action<bool> action) {
        onValueChanged += action;
    }

    // Removes an action to be executed after preferences are loaded.
    internal void UnsubscribeLoaded(Action action) {
        onLoaded -= action;
    }

    // Removes an action to be executed when the setting changes.
    internal void UnsubscribeValue(Action<bool> action) {
        onValueChanged -= action;
    }

    // Indicates if the setting is enabled.
    internal bool GetEnabled() {
        return _enabled;
    }

    // Sets the value of the setting.
    internal void SetEnabled(bool value) {
        bool changed = value != _enabled;
        if (value != _enabled) {
            _enabled = value;
            onValueChanged(_enabled);
        }
        if (changed) {
            Save();
        }
    }

    private void Save() {
        StateFlag flag = new StateFlag();
        flag.IsActive = _enabled;
        IServiceRequest request = RequestFactory.Create<ISyncPlayerTrait, StateFlag>(flag).SetAnswer(new ServiceAnswer(OnSaveSucceeded, OnSaveFailed));
        request.Execute();
    }

    // Method called when the service request is completed.
    private static void OnSaveSucceeded() {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517074950));
    }

    // Method called when the service request is failed.
    private static void OnSaveFailed(ServiceBehaviour behaviour) {
        Utility.Console.LogError(ObfuscatedStrings.GetString(1517075946), true);
    }
}
