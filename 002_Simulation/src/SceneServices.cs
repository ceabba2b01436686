/*
 * Holds several small service-layer pieces. A social event handler empties the cached clan data
 * and notifies its listeners. A sender posts a float request once, or a zero reset. Two commands
 * push network events built from injected values, and a task runner drives a task to completion on
 * the calling thread.
 */
using System.Collections.Generic;
using SocialServiceLayer.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ClanRemovalEventHandler : SocialEventBase, IClanEventHandler, IEventListener, IClanEventSource
{
    protected override void OnEventReceived(ExitGames.Client.Photon.EventData eventData)
    {
        // Both caches are cleared before InvokeAll, so listeners already see no clan.
        SocialCache.clanInfo = null;
        SocialCache.clanCache = new Dictionary<string, ClanMemberEntry>();
        InvokeAll();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.RemovedFromClan;
    }
}

internal sealed class TimedServiceSender
{
    bool _sent;
    IServiceRequestFactory _serviceRequests;
    ProfileStore _screens;

    [Inject]
    internal IServiceRequestFactory ServiceRequests
    {
        private get { return _serviceRequests; }
        set { _serviceRequests = value; }
    }

    [Inject]
    internal ProfileStore ScreenAccess
    {
        private get { return _screens; }
        set { _screens = value; }
    }

    /// <summary>
    /// Only the first call sends, at half the value (10 becomes 5); SendReset is not gated and does
    /// not clear _sent, so later SendOnce calls still do nothing.
    /// </summary>
    public void SendOnce(float value)
    {
        if (!_sent)
        {
            Send(value * 0.5f);
            _sent = true;
        }
    }

    public void SendReset()
    {
        Send(0f);
    }

    void Send(float value)
    {
        FloatServiceRequest2 request = ServiceRequests.Create<FloatServiceRequest2, float>(value);
        // The success callback ignores the result; only failures surface, through ErrorReporter2.
        request.SetAnswer(new ServiceAnswer<bool>(OnSent, OnFailed));
        request.Execute();
    }

    void OnSent(bool result)
    {
    }

    void OnFailed(ServiceBehaviour behaviour)
    {
        ErrorReporter2.ShowError(behaviour);
    }
}

internal sealed class MultipleFireMissesCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    ShipBlueprint _blueprint;
    NetworkEventDispatcher _network;
    UnusedPlaceholder _scheduler;

    [Inject]
    public NetworkEventDispatcher NetworkAccess
    {
        private get { return _network; }
        set { _network = value; }
    }

    [Inject]
    public UnusedPlaceholder SchedulerAccess
    {
        private get { return _scheduler; }
        set { _scheduler = value; }
    }

    public Svelto.Command.ICommand Inject(object value)
    {
        // Execute reads SectionCount from this, so Inject must receive a ShipBlueprint before
        // Execute runs.
        _blueprint = value as ShipBlueprint;
        return this;
    }

    public void Execute()
    {
        NetworkAccess.SendIndexed(Network.Events.NetworkEvent.MultipleFireMisses, _blueprint.SectionCount, _blueprint);
    }
}

internal sealed class TestConnectionCommand : Svelto.Command.ICommand, Svelto.Command.IInjectableCommand<int>
{
    private int _count;
    private IEventDispatcher _events;

    [Inject]
    internal IEventDispatcher EventAccess
    {
        private get { return _events; }
        set { _events = value; }
    }

    public void Execute()
    {
        // One snapshot is built and the same instance is sent _count times; a count of zero or
        // less sends nothing.
        TransformSnapshot2 snapshot = new TransformSnapshot2(100, 1, UnityEngine.Vector3.up, UnityEngine.Quaternion.identity, ObfuscatedStrings.GetString(1517045489), 0, UnityEngine.Vector3.down);

        for (int num = 0; num < _count; num++)
        {
            EventAccess.SendEvent(Network.Events.NetworkEvent.TestConnection, snapshot);
        }
    }

    public Svelto.Command.ICommand Inject(int value)
    {
        _count = value;

        return this;
    }
}

internal sealed class CoroutineRunner3 : Svelto.Tasks.IRunner
{
    bool _paused;
    bool _stopped;

    public bool paused
    {
        get { return _paused; }
        set { _paused = value; }
    }

    public bool stopped { get { return _stopped; } }

    public void StartCoroutineThreadSafe(Svelto.Tasks.PausableTask task)
    {
        StartCoroutine(task);
    }

    public void StartCoroutine(Svelto.Tasks.PausableTask task)
    {
        // Drains the task synchronously on the caller's thread; paused and stopped are not
        // consulted, and StartCoroutineThreadSafe takes the same path.
        do
        {
        }
        while (task.MoveNext());
    }

    public void StopAllCoroutines()
    {
    }

    /// <summary>
    /// No tasks are tracked, so this reports -1 instead of a count.
    /// </summary>
    public int numberOfRunningTasks { get { return -1; } }
}
