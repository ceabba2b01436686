/*
 * Central set of eight events, each with Add, Remove and Raise methods, so network and game-flow
 * code can notify listeners without holding references to them. Add and Remove are marked
 * Synchronized, so on one instance they run one at a time and no change to a combined delegate is
 * lost between two concurrent calls. Raise methods are not synchronized; each calls the current
 * delegate if one exists and does nothing otherwise.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EventHub
{
    /// <summary>
    /// Each field holds a multicast delegate, with null meaning no listeners. Adding the same
    /// listener twice makes it run twice per raise, and one remove takes out one occurrence.
    /// </summary>
    Action<ReceivedNetworkData> _onDataReceived;
    Action _onConnected;
    Action _onDisconnected;
    Action<RobotShopItemState> _onStateChanged;
    Action _onMatchStarted;
    Action _onMatchEnded;
    Action _onSessionReset;
    Action<string> _onErrorReported;

    /// <summary>
    /// Synchronized on an instance method locks the EventHub instance itself for the length of the
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDataReceivedListener(Action<ReceivedNetworkData> listener)
    {
        _onDataReceived += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDataReceivedListener(Action<ReceivedNetworkData> listener)
    {
        // Removing a listener that was never added leaves the delegate unchanged.
        _onDataReceived -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddConnectedListener(Action listener)
    {
        _onConnected += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveConnectedListener(Action listener)
    {
        _onConnected -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDisconnectedListener(Action listener)
    {
        _onDisconnected += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDisconnectedListener(Action listener)
    {
        _onDisconnected -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateChangedListener(Action<RobotShopItemState> listener)
    {
        _onStateChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateChangedListener(Action<RobotShopItemState> listener)
    {
        _onStateChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMatchStartedListener(Action listener)
    {
        _onMatchStarted += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMatchStartedListener(Action listener)
    {
        _onMatchStarted -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMatchEndedListener(Action listener)
    {
        _onMatchEnded += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMatchEndedListener(Action listener)
    {
        _onMatchEnded -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddSessionResetListener(Action listener)
    {
        _onSessionReset += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveSessionResetListener(Action listener)
    {
        _onSessionReset -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddErrorReportedListener(Action<string> listener)
    {
        _onErrorReported += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveErrorReportedListener(Action<string> listener)
    {
        _onErrorReported -= listener;
    }

    /// <summary>
    /// The four arguments are wrapped in a new ReceivedNetworkData on each raise, and only when
    /// someone is listening; every listener gets that same object, in subscription order.
    /// </summary>
    public void RaiseDataReceived(byte[] header, byte[] payload, string sender, int channel)
    {
        if (_onDataReceived != null)
            _onDataReceived(new ReceivedNetworkData(header, payload, sender, channel));
    }

    public void RaiseConnected()
    {
        if (_onConnected != null)
            _onConnected();
    }

    public void RaiseDisconnected()
    {
        if (_onDisconnected != null)
            _onDisconnected();
    }

    public void RaiseStateChanged(RobotShopItemState state)
    {
        if (_onStateChanged != null)
            _onStateChanged(state);
    }

    public void RaiseMatchStarted()
    {
        if (_onMatchStarted != null)
            _onMatchStarted();
    }

    public void RaiseSessionReset()
    {
        if (_onSessionReset != null)
            _onSessionReset();
    }

    public void RaiseMatchEnded()
    {
        if (_onMatchEnded != null)
            _onMatchEnded();
    }

    /// <summary>
    /// The error string is passed to each listener as is, including null.
    /// </summary>
    public void RaiseErrorReported(string error)
    {
        if (_onErrorReported != null)
            _onErrorReported(error);
    }
}
