/*
 * Tracks which enemy bots each AI bot can see, using raycasts from the bot's camera pivot. Add and
 * Remove maintain the bot list in _ais and link every pair of bots on different teams with one
 * BotVisibilityInfo entry in each bot's list. Each physics tick re-tests one foe per bot, in
 * round-robin order, and keeps visibleTargets in step with that entry's isVisible flag. The human
 * player is tested only when the bot currently sees no foe. The shared _raycastQuery is set up
 * once after injection, and its Team is rewritten before every cast.
 */
using System;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using Simulation.SinglePlayer.Visibility;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class AIVisibilityEngine:IEngine, INodesEngine, IInjectionListener, INodeEngine<INode>
    ,IPhysicallyTickable
{
    TargetRaycaster.TargetQuery _raycastQuery;
    TargetHandlerRegistry _playerService;
    TargetRegistry _teamService;
    TargetingService _targetQuery;
    TargetLinkIndex _targetResolver;
    PlayerRosterBuilder _weaponService;

    [Inject]
    public TargetHandlerRegistry PlayerService
    {
        get { return _playerService; }
        set { _playerService = value; }
    }
    
    [Inject]
    public TargetRegistry TeamService
    {
        get { return _teamService; }
        set { _teamService = value; }
    }
    
    [Inject]
    public TargetingService TargetQuery
    {
        get { return _targetQuery; }
        set { _targetQuery = value; }
    }
    
    [Inject]
    public TargetLinkIndex TargetResolver
    {
        get { return _targetResolver; }
        set { _targetResolver = value; }
    }
    
    [Inject]
    public PlayerRosterBuilder WeaponService
    {
        get { return _weaponService; }
        set { _weaponService = value; }
    }

    /// <summary>
    /// Every registered bot, in no fixed order; removals swap the last bot into the freed slot.
    /// </summary>
    FasterList<AIAgentDataComponentsNode> _ais = new FasterList<AIAgentDataComponentsNode>();
    
    // Svelto.ECS.IEngine
    public Type[] AcceptedNodes()
    {
        return new[] { typeof(AIAgentDataComponentsNode) };
    }

    // Svelto.ECS.IEngine
    public void Add(INode obj)
    {
        // Nodes of any other type are ignored.
        if (obj is AIAgentDataComponentsNode)
        {
            var node = obj as AIAgentDataComponentsNode;

            // Pairs the new bot with every bot already registered on another team, adding one
            // entry to each side. With two red bots and one blue bot added, the blue bot ends with
            // two entries and each red bot with one.
            for (int i = 0; i < _ais.Count; i++)
            {
                if (_ais[i].aiBotIdData.teamId != node.aiBotIdData.teamId)
                {
                    _ais[i].agentBehaviorTreeComponent.aiFoesVisibilityStates.Add(
                        new BotVisibilityInfo(node));

                    node.agentBehaviorTreeComponent.aiFoesVisibilityStates.Add(
                        new BotVisibilityInfo(_ais[i]));
                }
            }
            
            // Added only after the loop, so the bot is never compared with itself.
            _ais.Add(node);
        }
    }

    // Svelto.ECS.IEngine
    public void Remove(INode obj)
    {
        if (obj is AIAgentDataComponentsNode)
        {
            var node = obj as AIAgentDataComponentsNode;
            // Taken out of _ais first, so the cleanup loop below only touches the remaining bots.
            _ais.UnorderredRemove(node);
            
            // Remove this node from VisibilityStates lists in every other nodes, as well.

            for (int i = 0; i < _ais.Count; i++)
            {
                // Drops the removed bot both from each foe list and from each visibleTargets list,
                // so no bot keeps a reference to it.
                RemoveFrom (_ais[i].agentBehaviorTreeComponent.aiFoesVisibilityStates, node);
                _ais[i].agentBehaviorTreeComponent.visibleTargets.UnorderredRemove(node);
            }
        }
    }

    /// <summary>
    /// Matches on ID and removes only the first match; Add creates at most one entry per pair.
    /// </summary>
    private void RemoveFrom (FasterList<BotVisibilityInfo> whichList, AIAgentDataComponentsNode botToRemove)
    {
        for (int i = 0; i < whichList.Count; i++)
        {
            if (whichList[i].agentData.ID == botToRemove.ID)
            {
                // The unordered removal moves the last entry into slot i, which is harmless
                // because the method returns at once.
                whichList.UnorderredRemoveAt(i);
                return;
            }
        }
    }

    // Svelto.Ticker.IPhysicallyTickable
    public void PhysicsTick(float deltaSec)
    {
        for (int x = 0; x < _ais.Count; x++)
        {
            AIAgentDataComponentsNode agentDataComponent = _ais[x];

            // Index of the foe entry to test this tick; each bot checks just one foe per physics
            // tick.
            int next = agentDataComponent.agentBehaviorTreeComponent.nextAgentToUpdateVisibility;

            // Skips the test when the index is past the end, as happens with an empty list or
            // after entries were removed.
            if (next < agentDataComponent.agentBehaviorTreeComponent.aiFoesVisibilityStates.Count)
            {
                BotVisibilityInfo visibilityInfo = agentDataComponent.agentBehaviorTreeComponent.aiFoesVisibilityStates[next];
                
                //  Raycast(ai - enemy)

                if (IsVisibleToTheAI(agentDataComponent,visibilityInfo.agentData))
                {
                    // visibleTargets changes only when visibility flips, so a foe is never added
                    // to it twice.
                    if (!visibilityInfo.isVisible)
                    {
                        visibilityInfo.isVisible = true;
                        
                        agentDataComponent.agentBehaviorTreeComponent.visibleTargets.Add(visibilityInfo.agentData);
                    }
                }
                else if (visibilityInfo.isVisible)
                {
                    visibilityInfo.isVisible = false;
                    
                    agentDataComponent.agentBehaviorTreeComponent.visibleTargets.UnorderredRemove(visibilityInfo.agentData);
                }
            }
            
            // Advances the index and wraps it to 0. With 3 foes, index 2 becomes 3 and then 0.
            // With no foes, 0 becomes 1 and then 0.
            next++;
            
            if (next >= agentDataComponent.agentBehaviorTreeComponent.aiFoesVisibilityStates.Count)
            {
                next = 0;
            }
            
            agentDataComponent.agentBehaviorTreeComponent.nextAgentToUpdateVisibility = next;
            
            // Human player target.

            if (agentDataComponent.agentBehaviorTreeComponent.visibleTargets.Count == 0 &&
                agentDataComponent.agentBehaviorTreeComponent.humanPlayerTargetComponent.teamId !=
                agentDataComponent.aiBotIdData.teamId) // no visible enemies
            {
                // Runs only when the bot sees no foe and the human player is on another team;
                // otherwise isHumanPlayerVisible keeps its last value.
                if (IsVisibleToTheAI(agentDataComponent, agentDataComponent.agentBehaviorTreeComponent.humanPlayerTargetComponent))
                {
                    agentDataComponent.agentBehaviorTreeComponent.isHumanPlayerVisible = true;
                }
                else
                {
                    agentDataComponent.agentBehaviorTreeComponent.isHumanPlayerVisible = false;
                }
            }
        }
    }

    /// <summary>
    /// Must run before the first PhysicsTick, because every cast relies on these query settings and
    /// on IdMapper.
    /// </summary>
    public void OnDependenciesInjected()
    {
        _raycastQuery.ItemCatalog = PlayerService;
        _raycastQuery.IdResolver = TeamService;
        _raycastQuery.IdMapper = TargetResolver;
        _raycastQuery.TeamChecker = TargetQuery;
        _raycastQuery.SkipShields = true;
        _raycastQuery.Tag = TargetRaycaster.SecondaryTag;
    }

    /// <summary>
    /// Casts one unbounded ray from the spotter's camera pivot toward the target's position. The
    /// target counts as visible only if the first thing hit is a player whose mapped id equals the
    /// target's playeId, so any blocker or other player in the way hides it.
    /// </summary>
    bool IsVisibleToTheAI (AIAgentDataComponentsNode agentSpottingTheTarget, AIAgentDataComponentsNode target)
    {
        bool isVisible = false;

        float botRadius = agentSpottingTheTarget.aiMovementData.horizontalRadius;
        // Rewritten on every call because one query instance serves all bots.
        _raycastQuery.Team = agentSpottingTheTarget.aiBotIdData.playerId;

        HitPoint hit = new HitPoint();

        Vector3 rayCastOrigin = agentSpottingTheTarget.aiMovementData.cameraPivotTransform.position;

		Vector3 directionToTarget = target.aiMovementData.position - rayCastOrigin;
        directionToTarget.Normalize();

        TargetRaycaster.TargetRay ray = new TargetRaycaster.TargetRay();
        ray.Origin = rayCastOrigin;
        // This ray only supplies origin and direction for target2camera; its own MaxDistance is
        // not used in the cast.
        ray.MaxDistance = botRadius;
        ray.Direction = directionToTarget;

        TargetRaycaster.TargetRay target2camera = new TargetRaycaster.TargetRay();
        target2camera.Origin = ray.Origin + ray.Direction * botRadius; // let's not raycast from inside foe's hull
        target2camera.Direction = ray.Direction;
        target2camera.MaxDistance = float.MaxValue;

        // hit is filled by FindTargetDirect; without a player hit, the method returns false.
        if (TargetRaycaster.FindTargetDirect(ref target2camera, ref _raycastQuery, ref hit) &&
            hit.status == RaySphereTestStatus.PlayerHit)
        {
            // Turns the raycast hit id into a player id that can be compared with the target.
            var targetID = _raycastQuery.IdMapper.GetValue(TargetType.Player, hit.targetId);

            if (targetID == target.aiMovementData.playeId)
            {
                isVisible = true;
            }
        }
        return isVisible;
    }

    /// <summary>
    /// Same test aimed at the human player: it targets the rigidbody's world centre of mass and
    /// compares against target.playerId.
    /// </summary>
    bool IsVisibleToTheAI(AIAgentDataComponentsNode agentSpottingTheTarget,
        IPlayerTargetGameObjectComponent target)
    {
        bool isVisible = false;

        float botRadius = agentSpottingTheTarget.aiMovementData.horizontalRadius;
        HitPoint hit = new HitPoint();
        _raycastQuery.Team = agentSpottingTheTarget.aiBotIdData.playerId;

        Vector3 rayCastOrigin = agentSpottingTheTarget.aiMovementData.cameraPivotTransform.position;

        Vector3 directionToTarget = target.rigidBody.worldCenterOfMass - rayCastOrigin;
        directionToTarget.Normalize();

        TargetRaycaster.TargetRay ray = new TargetRaycaster.TargetRay();
        ray.Origin = rayCastOrigin;
        ray.MaxDistance = botRadius;
        ray.Direction = directionToTarget;

        TargetRaycaster.TargetRay target2camera = new TargetRaycaster.TargetRay();
        target2camera.Origin = ray.Origin + ray.Direction * botRadius; // let's not raycast from inside foe's hull
        target2camera.Direction = ray.Direction;
        target2camera.MaxDistance = float.MaxValue;

        if (TargetRaycaster.FindTargetDirect(ref target2camera, ref _raycastQuery, ref hit) &&
            hit.status == RaySphereTestStatus.PlayerHit)
        {
            var targetID = _raycastQuery.IdMapper.GetValue(TargetType.Player, hit.targetId);

            if (targetID == target.playerId)
            {
                isVisible = true;
            }
        }

        return isVisible;
    }
}
