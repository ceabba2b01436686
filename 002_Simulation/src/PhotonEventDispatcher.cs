using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal abstract class PhotonEventDispatcher<TAction> : WeakEventDispatcher where TAction : class
{
    private readonly Dictionary<BrawlModel, List<TAction>> _subscribers = new Dictionary<BrawlModel, List<TAction>>();

    public override void OnAttached(BrawlModel model)
    {
        _subscribers.Remove(model);
        RemoveHandler(model);
    }

    public override IEnumerable<BrawlModel> GetModels()
    {
        return new List<BrawlModel>(_subscribers.Keys);
    }

    protected override void OnEventReceived(EventData eventData)
    {
        throw new InvalidOperationException();
    }

    internal void AddSubscriber(BrawlModel model, TAction action, Action<Exception> onError)
    {
        List<TAction> actions;
        if (!_subscribers.TryGetValue(model, out actions))
        {
            actions = new List<TAction>();
            _subscribers.Add(model, actions);
        }
        actions.Add(action);
        AddHandler(model, onError);
    }

    protected IEnumerable<TAction> GetSubscribers()
    {
        List<TAction> all = new List<TAction>();
        foreach (List<TAction> actions in _subscribers.Values)
        {
            all.AddRange(actions);
        }
        return all;
    }
}
