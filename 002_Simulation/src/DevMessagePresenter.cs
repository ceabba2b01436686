/*
 * Shows developer messages in a view. After injection it subscribes a model handler and runs a
 * one-off service request, and both feed the same message handler. It disposes the handler when
 * the framework is destroyed. Messages that arrive before SetView is called are dropped and not
 * remembered.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class DevMessagePresenter : IWaitForFrameworkDestruction, IInjectionListener
{
    private BrawlModel _brawlModel;
    private DevMessageView _messageView;

    public void SetView(DevMessageView messageView)
    {
        _messageView = messageView;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        _brawlModel = ProfileStore.CreateHandler();
        _brawlModel.Subscribe<MachineComponent, string>(OnMessageReceived, null);
        
        ((IServiceRequestFactory)RequestFactory).Create<DevMessageRequest>()
            .SetAnswer(new ServiceAnswer<string>(OnMessageReceived, ErrorReporter2.ShowError))
            .Execute();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        if (_brawlModel != null)
        {
            _brawlModel.Dispose();
            _brawlModel = null;
        }
    }

    [Inject]
    internal BrawlModelProvider ProfileStore { private get; set; }

    [Inject]
    internal ServiceFactory RequestFactory { private get; set; }

    /// <summary>
    /// Static, so the last shown message is shared by every instance. Empty messages and repeats of
    /// the last shown one are skipped.
    /// </summary>
    static string   _tempPingValue = string.Empty;
    void OnMessageReceived(string message)
    {
        if (_messageView != null && message != _tempPingValue && message.Length > 0)
        {
            _messageView.SetMessage(message);
            _tempPingValue = message;
        }
    }
}
