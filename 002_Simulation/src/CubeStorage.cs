using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CubeStorage : ICubeStorage
{
    long _balance;
    bool _loaded;
    Action<long> _onValueChanged = delegate { };
    Action<long> _onPolled;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    public void AddObserver_OnValueChanged(Action<long> observer)
    {
        _onValueChanged += observer;

        if (_loaded)
            observer(_balance);
    }

    public void RemoveObserver_OnValueChanged(Action<long> observer)
    {
        _onValueChanged -= observer;
    }

    public void AddObserver_PollRunOnce(Action<long> observer)
    {
        if (_loaded)
        {
            observer(_balance);
            return;
        }

        _onPolled += observer;
        Load(null);
    }

    public void Load(Action<long> onLoaded)
    {
        RequestFactory.Create<GetCheckSum>()
            .SetAnswer(new ServiceAnswer<long>(balance => OnBalanceLoaded(balance, onLoaded), ErrorReporter2.ShowError))
            .Execute();
    }

    void OnBalanceLoaded(long balance, Action<long> onLoaded)
    {
        bool changed = !_loaded || _balance != balance;
        _balance = balance;
        _loaded = true;

        if (onLoaded != null)
            onLoaded(balance);

        if (_onPolled != null)
        {
            Action<long> polled = _onPolled;
            _onPolled = null;
            polled(balance);
        }

        if (changed)
            _onValueChanged(balance);
    }
}
