/*
 * Bridges entity fade events to the Fabric audio system. When a MechEntityNode is added, handlers
 * are attached to its seven fade-event dispatchers, and removal detaches the same handlers. Each
 * handler resolves the entity id through the node database set by the framework. It then plays,
 * stops or sets a parameter on a Fabric event, using that entity's view GameObject. Ids that no
 * longer resolve to a node are ignored silently.
 */
using System;
using Svelto.ECS;

internal sealed class FabricSoundEngine2 : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    /// <summary>
    /// Set by the framework through nodesDB; every handler reads it, so it must be set before any
    /// dispatcher fires.
    /// </summary>
    IEngineNodeDB _db;

    public FabricSoundEngine2()
    {
    }

    IEngineNodeDB IQueryableNodeEngine.nodesDB
    {
        set
        {
            _db = value;
        }
    }

    /// <summary>
    /// Only MechEntityNode instances are routed to Add and Remove by the framework.
    /// </summary>
    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[] { typeof(MechEntityNode) };
    }

    /// <summary>
    /// Method groups are used so that Remove unsubscribes with equal delegates. Adding the same
    /// node twice would subscribe every handler twice.
    /// </summary>
    void INodeEngine<INode>.Add(INode obj)
    {
        if (obj is MechEntityNode)
        {
            var node = obj as MechEntityNode;
            node.fadeEvent.GetTriggerDispatcher().subscribers += OnTrigger;
            node.fadeEvent.GetStartDispatcher().subscribers += OnStart;
            node.fadeEvent.GetPlayAltDispatcher().subscribers += OnPlayAlt;
            node.fadeEvent.GetPlayDispatcher().subscribers += OnPlay;
            node.fadeEvent.GetStopAltDispatcher().subscribers += OnStopAlt;
            node.fadeEvent.GetStopDispatcher().subscribers += OnStop;
            node.fadeEvent.GetParameterDispatcher().subscribers += OnParameterChanged;
        }
    }

    /// <summary>
    /// Must mirror Add exactly: any dispatcher left subscribed keeps calling into this engine after
    /// the node is gone.
    /// </summary>
    void INodeEngine<INode>.Remove(INode obj)
    {
        if (obj is MechEntityNode)
        {
            var node = obj as MechEntityNode;
            node.fadeEvent.GetTriggerDispatcher().subscribers -= OnTrigger;
            node.fadeEvent.GetStartDispatcher().subscribers -= OnStart;
            node.fadeEvent.GetPlayAltDispatcher().subscribers -= OnPlayAlt;
            node.fadeEvent.GetPlayDispatcher().subscribers -= OnPlay;
            node.fadeEvent.GetStopAltDispatcher().subscribers -= OnStopAlt;
            node.fadeEvent.GetStopDispatcher().subscribers -= OnStop;
            node.fadeEvent.GetParameterDispatcher().subscribers -= OnParameterChanged;
        }
    }

    /// <summary>
    /// Takes the entity id and value from the context, so a parameter update carries the number to
    /// set on the event.
    /// </summary>
    void OnParameterChanged(FadeEvent a_event, FadeContext a_context)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_context.EntityId, out node))
        {
            Fabric.EventManager.Instance.SetParameter(a_event.GetEventName(), a_event.GetParameterName(), a_context.Value, node.view.GetView().gameObject);
        }
    }

    void OnStop(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetEventName(), Fabric.EventAction.StopSound, node.view.GetView().gameObject);
        }
    }

    /// <summary>
    /// The alternate variants use the event's alternate name with the same stop or play action as
    /// the plain ones.
    /// </summary>
    void OnStopAlt(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetAltEventName(), Fabric.EventAction.StopSound, node.view.GetView().gameObject);
        }
    }

    void OnPlay(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetEventName(), Fabric.EventAction.PlaySound, node.view.GetView().gameObject);
        }
    }

    void OnPlayAlt(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetAltEventName(), Fabric.EventAction.PlaySound, node.view.GetView().gameObject);
        }
    }

    /// <summary>
    /// Start and trigger both post PlaySound; they differ only in which event name they read.
    /// </summary>
    void OnStart(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetStartEventName(), Fabric.EventAction.PlaySound, node.view.GetView().gameObject);
        }
    }

    void OnTrigger(FadeEvent a_event, int a_id)
    {
        MechEntityNode node;
        if (_db.QueryNode<MechEntityNode>(a_id, out node))
        {
            Fabric.EventManager.Instance.PostEvent(a_event.GetTriggerEventName(), Fabric.EventAction.PlaySound, node.view.GetView().gameObject);
        }
    }
}
