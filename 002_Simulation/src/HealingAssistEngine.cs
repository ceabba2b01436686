/*
 * Grants a one-time healing assist bonus for each healer and patient pair. Add and Remove keep
 * each AI agent's healedHealthMap holding one HealerData for the player target and for every other
 * agent. Once injected, the engine listens to health changes and id updates. When a tracked agent
 * reaches full health after another participant's positive change, it flags that pair and sends a
 * bonus request over the network.
 */
using Network;
using Network.Events;
using Simulation;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using System;
using System.Collections.Generic;

internal sealed class HealingAssistEngine : IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, IInjectionListener, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
  private Dictionary<int, AIAgentDataComponentsNode> aiAgents = new Dictionary<int, AIAgentDataComponentsNode>();
  private PlayerTargetNode playerTarget;
  private TargetHealthTracker registry;
  private MachineEventRelay events;
  private IEventDispatcher network;

  /// <summary>
  /// Both subscriptions use the injected Registry and Events, so they can only happen after
  /// injection has set those properties.
  /// </summary>
  void IInjectionListener.OnDependenciesInjected()
  {
    this.Registry.AddHealthChangedListener(new Action<int, int, int, TargetType>(this.OnDamageDealt));
    this.Events.AddOnIdUpdated(new Action<int>(this.ResetHealingData));
  }

  void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
  {
    // Removing with freshly created delegates works because delegates compare equal when they
    // share the same target and method.
    this.Registry.RemoveHealthChangedListener(new Action<int, int, int, TargetType>(this.OnDamageDealt));
    this.Events.RemoveOnIdUpdated(new Action<int>(this.ResetHealingData));
  }

  Type[] Svelto.ECS.INodesEngine.AcceptedNodes()
  {
    return new Type[2]
    {
      typeof (AIAgentDataComponentsNode),
      typeof (PlayerTargetNode)
    };
  }

  void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Add(Svelto.ECS.INode node)
  {
    // Example: with agents A and B tracked, adding C gives C entries for the player target, A and
    // B, and gives A and B each an entry for C. A repeated id makes Dictionary.Add throw.
    if (node is AIAgentDataComponentsNode)
    {
      AIAgentDataComponentsNode key = node as AIAgentDataComponentsNode;
      Dictionary<int, IHealerData> itemsHealed = key.healingAssistBonusComponent.healedHealthMap;
      if (this.playerTarget != null)
        itemsHealed.Add(this.playerTarget.playerTargetGameObjectComponent.playerId, (IHealerData) new HealerData());
      foreach (KeyValuePair<int, AIAgentDataComponentsNode> agent in this.aiAgents)
      {
        itemsHealed.Add(agent.Key, (IHealerData) new HealerData());
        agent.Value.healingAssistBonusComponent.healedHealthMap.Add(key.aiBotIdData.playerId, (IHealerData) new HealerData());
      }
      this.aiAgents.Add(key.aiBotIdData.playerId, key);
    }
    else
    {
      // Whichever of the player target and the agents arrives first, the other branch adds the
      // missing entries, so the maps end up complete in either order.
      if (!(node is PlayerTargetNode))
        return;
      this.playerTarget = node as PlayerTargetNode;
      foreach (KeyValuePair<int, AIAgentDataComponentsNode> agent in this.aiAgents)
        agent.Value.healingAssistBonusComponent.healedHealthMap.Add(this.playerTarget.playerTargetGameObjectComponent.playerId, (IHealerData) new HealerData());
    }
  }

  void Svelto.ECS.INodeEngine<Svelto.ECS.INode>.Remove(Svelto.ECS.INode node)
  {
    if (node is AIAgentDataComponentsNode)
    {
      AIAgentDataComponentsNode aiAgentDataComponentsNode = node as AIAgentDataComponentsNode;
      this.aiAgents.Remove(aiAgentDataComponentsNode.aiBotIdData.playerId);
      foreach (KeyValuePair<int, AIAgentDataComponentsNode> agent in this.aiAgents)
        agent.Value.healingAssistBonusComponent.healedHealthMap.Remove(aiAgentDataComponentsNode.aiBotIdData.playerId);
    }
    if (!(node is PlayerTargetNode))
      return;
    this.playerTarget = (PlayerTargetNode) null;
  }

  [Inject]
  public TargetHealthTracker Registry
  {
    private get
    {
      return this.registry;
    }
    set
    {
      this.registry = value;
    }
  }

  [Inject]
  public MachineEventRelay Events
  {
    private get
    {
      return this.events;
    }
    set
    {
      this.events = value;
    }
  }

  [Inject]
  public IEventDispatcher Network
  {
    private get
    {
      return this.network;
    }
    set
    {
      this.network = value;
    }
  }

  private void ResetHealingData(int dyingTargetId)
  {
    if (this.playerTarget.playerTargetGameObjectComponent.playerId == dyingTargetId)
      return;
    // Resets every healer entry in the named agent's map; the player target's own id is skipped
    // above.
    foreach (KeyValuePair<int, IHealerData> healer in this.aiAgents[dyingTargetId].healingAssistBonusComponent.healedHealthMap)
      healer.Value.ResetData();
  }

  private void OnDamageDealt(int creditorId, int victimId, int damage, TargetType victimType)
  {
    // Goes on only for a positive amount from someone other than the victim, when the victim is a
    // Player-type target held as an AI agent and is not the player target.
    if (damage <= 0 || creditorId == victimId || victimType != TargetType.Player || !this.aiAgents.ContainsKey(victimId) || !(victimId != this.playerTarget.playerTargetGameObjectComponent.playerId))
      return;
    Dictionary<int, IHealerData> dictionary = this.aiAgents[victimId].healingAssistBonusComponent.healedHealthMap;
    // Indexes the victim's map by creditor id, which Add filled for the player target and every
    // other agent. The flag stops repeat requests for the same pair while it stays set.
    if ((double) this.Registry.GetHealthRatio(TargetType.Player, victimId) >= 1.0 && !dictionary[creditorId].assistBonusGiven)
    {
      dictionary[creditorId].assistBonusGiven = true;
      this.Network.SendEvent(NetworkEvent.HeallingAssistBonusRequest, new SmallIntPacket(creditorId));
    }
  }
}
