/*
 * Keeps a running stack count for rapid stackable hits and writes it to each view's
 * currentStackIndex. Add and Remove hook OnStackableHit to a node's stackableHit notifier, and the
 * callback updates one counter and one last-hit time that all nodes share.
 */
using Svelto.ECS;
using System;
using UnityEngine;

internal sealed class BuffStackEngine : Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.ECS.INodeEngine<Svelto.ECS.INode>
{
  private int currentStack;
  private float lastHitTime;
  private IEngineNodeDB nodesDb;

  private IEngineNodeDB GetNodesDB()
  {
    return this.nodesDb;
  }

  public IEngineNodeDB nodesDB
  {
    set
    {
      this.nodesDb = value;
    }
  }

  public Type[] AcceptedNodes()
  {
    return new Type[1]
    {
      typeof (ViewNode2)
    };
  }

  public void Add(Svelto.ECS.INode node)
  {
    (node as ViewNode2).AnimationView.stackableHit.NotifyOnDataChange(new Action<int, bool>(this.OnStackableHit));
  }

  public void Remove(Svelto.ECS.INode node)
  {
    (node as ViewNode2).AnimationView.stackableHit.StopNotifyOnDataChange(new Action<int, bool>(this.OnStackableHit));
  }

  private void OnStackableHit(int entityId, bool value)
  {
    ViewNode2 node;
    // Ignores ids the node database does not hold and nodes whose audio view is inactive.
    if (!(this.GetNodesDB().QueryNode<ViewNode2>(entityId, out node) && node.AudioView.IsActive()))
      return;
    if (value)
    {
      float timeSinceLevelLoad = Time.timeSinceLevelLoad;
      // A hit within buffStackExpireTime of the previous one raises the stack, capped at
      // buffMaxStacks, and a later hit resets it to 0. With expire 2, max 3 and stack 3, a 1.5 gap
      // keeps 3 and a 2.5 gap gives 0.
      if ((double) timeSinceLevelLoad - (double) this.lastHitTime <= (double) node.AnimationView.buffStackExpireTime)
        this.currentStack = Mathf.Min(node.AnimationView.buffMaxStacks, this.currentStack + 1);
      else
        this.currentStack = 0;
      this.lastHitTime = timeSinceLevelLoad;
    }
    else
    {
      this.currentStack = 0;
      this.lastHitTime = 0.0f;
    }
    node.AnimationView.currentStackIndex = this.currentStack;
  }
}
