/*
 * Samples the active network client's round-trip time about every ten seconds of wall-clock time
 * and passes each sample to registered listeners. When the framework is destroyed, it logs the
 * average to telemetry. Initialization builds a named object through the injected factory.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine.Networking;

internal sealed class NetworkPingMonitor : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
    public NetworkPingMonitor()
    {
        _debugPingCheckTimer = DateTime.UtcNow;
    }

    Action<string, int, int> _onRttChanged;
    IGameObjectFactory _factory;

    /// <summary>
    /// Add and remove lock on this instance, so listeners can be changed from several threads.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRttListener(Action<string, int, int> callback) { _onRttChanged += callback; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRttListener(Action<string, int, int> callback) { _onRttChanged -= callback; }

    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Factory.Build("Init_DDOL_Manager_Ticker");
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        float average = AveragePing();

        // With no samples, AveragePing divides 0 by 0 and gives NaN; NaN > 0 is false, so nothing
        // is logged.
        if (average > 0f) Telemetry.LogRangeBucket(AveragePing());
    }

    [Inject]
    public IGameObjectFactory Factory { private get { return _factory; } set { _factory = value; } }

    //Server ping timer.
    DateTime _debugPingCheckTimer;
    int _debugPingTotal, _debugPingChecks;

    public void Tick(float deltaSec)
    {
        // Timing uses DateTime.UtcNow rather than deltaSec, so checks follow real time regardless
        // of frame timing.
        if ((DateTime.UtcNow - _debugPingCheckTimer).TotalSeconds > 10d)
        {
            DebugPingServerCheck();
            _debugPingCheckTimer = DateTime.UtcNow;
        }
    }

    void DebugPingServerCheck()
    {
        if (NetworkClient.active == true)
        {
            // Only the first entry of NetworkClient.allClients is sampled.
            NetworkClient client = NetworkClient.allClients[0];

            int ping = client.GetRTT();

            if (null != _onRttChanged) _onRttChanged(client.serverIp, client.serverPort, ping);

            _debugPingChecks++;
            _debugPingTotal += ping;
        }
    }

    float AveragePing()
    {
        return (float)_debugPingTotal / (float)_debugPingChecks;
    }
}
