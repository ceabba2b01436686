/*
 * Heals AI agents a little on every tick, under one of two rules. For a set window after an
 * agent's respawn event, an agent below full health is healed at a rate that spreads its current
 * missing health over a set duration. After that window, healing starts only once a delay after
 * the agent's last hit has passed. It runs at a rate fixed at that hit, and stops when the agent
 * is full or a heal event for it arrives. Both paths clamp the amount, turn it into hit targets
 * through ItemSelector, and send them through one shared command and packet.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.DataStructures;
using Svelto.Context;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using Simulation.SinglePlayer;
using Simulation.Hardware.Weapons;
using Svelto.IoC;

sealed class AutoRegenHealEngine : INodesEngine, INodeEngine<INode>, IInjectionListener, ITickable, IWaitForFrameworkDestruction {

    /// <summary>
    /// Upper bound on the heal amount passed to ItemSelector for one agent in one tick, on both
    /// heal paths.
    /// </summary>
    const int MaxHealPointsPerTick = 100000;

    public AutoRegenHealEngine() {

    }

    [Inject]
    public MachineEventRelay EventDispatcher { private get; set; }

    [Inject]
    public IPlayerValidator ItemSelector { private get; set; }

    [Inject]
    public TargetHealthTracker PlayerStatus { private get; set; }

    [Inject]
    public CommandBuilder ObjectFactory { private get; set; }

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    public TutorialEventHub EventBroker { private get; set; }

    /// <summary>
    /// Detaches the three listeners added in OnDependenciesInjected, so the relays stop calling
    /// into this engine.
    /// </summary>
    public void OnFrameworkDestroyed() {
        EventBroker.RemoveStepSkippedListener(OnPlayerRespawnUpdated);
        EventDispatcher.RemoveOnShotFired(OnPlayerHit);
        EventDispatcher.RemoveOnIdUpdated(OnPlayerHealed);
    }

    public void OnDependenciesInjected()
    {
        EventBroker.AddStepSkippedListener(OnPlayerRespawnUpdated);
        EventDispatcher.AddOnShotFired(OnPlayerHit);
        EventDispatcher.AddOnIdUpdated(OnPlayerHealed);

        // The command and the packet are built once and reused for every agent on every tick; Set
        // overwrites the packet's contents before each Execute.
        _autoRegenHealCommand = ObjectFactory.Build<FusionTowerCommand2>();
        _autoRegenHealAction = new HardwareTargetPacket();
        
        // The answer stores the settings read by OnPlayerHit; before it arrives, that field holds
        // its default value.
        var autoRegenHealthSettingsDataRequest = ServiceRequestFactory.Create<AutoRegenSettingsRequest>();
        autoRegenHealthSettingsDataRequest.SetAnswer(new ServiceAnswer<AutoRegenHealthSettingsData>(OnAutoRegenHealthSettingsDataReceived));
        autoRegenHealthSettingsDataRequest.Execute();

        ConfigVarGetServiceRequest configVarGetServiceRequest = ServiceRequestFactory.Create<ConfigVarGetServiceRequest>();
        configVarGetServiceRequest.SetAnswer(new ServiceAnswer<SlotSet>(delegate(SlotSet userVariable)
        {
            // Both values come from GetFallback(): the first is the length of the respawn window,
            // the second is the time over which the respawn path spreads missing health. Until
            // this answer arrives both are 0, which closes the respawn window.
            _enoughTimeToInitiateAutoHack = userVariable.GetFallback().autoHackDelaySeconds;
            _autoHackCompletionTimeSec = userVariable.GetFallback().autoHackDurationSeconds;
        }));
        configVarGetServiceRequest.Execute();
    }
    
    public Type[] AcceptedNodes()
    {
        return new[] { typeof(AIAgentDataComponentsNode), typeof(PlayerTargetNode) };
    }

    /// <summary>
    /// Each AI node goes into the list that Tick walks, and its heal component is indexed by
    /// playerId for the event handlers. Dictionary.Add throws if the same playerId is added twice.
    /// Only one player node is held, and a later one replaces it.
    /// </summary>
    public void Add(INode node) {
        if (node is AIAgentDataComponentsNode) {
            var aiAgentDataComponentsNode = node as AIAgentDataComponentsNode;

            _agentNodes.Add(aiAgentDataComponentsNode);
            _aiPlayerIdToEntityMap.Add(aiAgentDataComponentsNode.aiBotIdData.playerId, aiAgentDataComponentsNode.autoRegenHealDataComponent);
            return;
        }
        if (node is PlayerTargetNode) {
            _playerNode = node as PlayerTargetNode;
        }
    }

    /// <summary>
    /// Removes from both the list and the map, so Tick and the handlers agree on which agents
    /// exist. Removing the player node sets it to null, and the handlers read it.
    /// </summary>
    public void Remove(INode node) {
        if (node is AIAgentDataComponentsNode) {
            var aiAgentDataComponentsNode = node as AIAgentDataComponentsNode;

            _agentNodes.UnorderredRemove(aiAgentDataComponentsNode);
            _aiPlayerIdToEntityMap.Remove(aiAgentDataComponentsNode.aiBotIdData.playerId);
            return;
        }
        if (node is PlayerTargetNode) {
            _playerNode = null;
        }
    }

    /// <summary>
    /// _elapsedTimeSec is the single clock that respawnTime and startAutoHealTime are measured
    /// against.
    /// </summary>
    public void Tick(float deltaSec)
    {
        _elapsedTimeSec += deltaSec;

        // Walks the list from the end to the start.
        for (int i = _agentNodes.Count - 1; i >= 0; i--)
        {
            var aiAgentDataComponentsNode = _agentNodes[i];
            var agentHealDataComponent = aiAgentDataComponentsNode.autoRegenHealDataComponent;
            // Respawn window example: respawnTime 10, window 5, elapsed 13 gives 3 < 5, so the
            // respawn path runs. The continue skips the hit-based path even when the agent is
            // already full.
            if (_elapsedTimeSec - agentHealDataComponent.respawnTime < _enoughTimeToInitiateAutoHack)
            {
                if (!PlayerStatus.IsFullHealth(TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId))
                {
                    AutoHealRespawnedAgent(aiAgentDataComponentsNode, deltaSec);
                }
                continue;
            }
            // A hit sets startAutoHealTime in the future; float.MaxValue means "not armed", so
            // such agents always wait here.
            if (agentHealDataComponent.startAutoHealTime > _elapsedTimeSec)
            {
                continue;
            }
            if (PlayerStatus.IsFullHealth(TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId))
            {
                // A full agent is disarmed until its next hit re-arms it.
                agentHealDataComponent.startAutoHealTime = float.MaxValue;
                continue;
            }
            // Rounds up, so any positive rate heals at least 1 point. Example: rate 40/s with
            // deltaSec 0.016 gives 0.64, which becomes 1.
            int healthFromAutoRegen = (int)Math.Ceiling((double)(agentHealDataComponent.autoHealRate * deltaSec));
            // Never heals past the missing health; the cast to int drops any fraction of it.
            healthFromAutoRegen = Math.Min(healthFromAutoRegen, (int)PlayerStatus.GetMissingHealth(TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId));
            // _pointSources is shared by all agents, so it is cleared before ItemSelector refills
            // it.
            _pointSources.Clear();
            int machineId = aiAgentDataComponentsNode.aiBotIdData.machineId;
            ItemSelector.GetDamagePointSourcesForAgent(machineId, (healthFromAutoRegen > MaxHealPointsPerTick) ? MaxHealPointsPerTick : healthFromAutoRegen, ref _pointSources);
            // Nothing is sent when ItemSelector produced no targets.
            if (_pointSources.Count > 0)
            {
                _autoRegenHealAction.Set(machineId, _pointSources, TargetType.Player);
                _autoRegenHealCommand.Inject(_autoRegenHealAction);
                _autoRegenHealCommand.Execute();
            }
        }
    }

    /// <summary>
    /// Recomputes the rate from the current missing health on every tick, so the heal per tick
    /// shrinks as the agent fills. Example: missing 300, duration 3 s, deltaSec 0.02 gives rate 100
    /// and 2 points.
    /// </summary>
    void AutoHealRespawnedAgent(AIAgentDataComponentsNode agentNode, float deltaSec)
    {
        float missingHealth = PlayerStatus.GetMissingHealth(TargetType.Player, agentNode.aiBotIdData.playerId);

        float healRate = missingHealth / _autoHackCompletionTimeSec;
        int healthFromAutoRegen = (int)Math.Ceiling((double)(healRate * deltaSec));
        healthFromAutoRegen = Math.Min(healthFromAutoRegen, (int)PlayerStatus.GetMissingHealth(TargetType.Player, agentNode.aiBotIdData.playerId));
        _pointSources.Clear();
        int machineId = agentNode.aiBotIdData.machineId;
        ItemSelector.GetDamagePointSourcesForAgent(machineId, (healthFromAutoRegen > MaxHealPointsPerTick) ? MaxHealPointsPerTick : healthFromAutoRegen, ref _pointSources);
        if (_pointSources.Count > 0)
        {
            _autoRegenHealAction.Set(machineId, _pointSources, TargetType.Player);
            _autoRegenHealCommand.Inject(_autoRegenHealAction);
            _autoRegenHealCommand.Execute();
        }
    }

    /// <summary>
    /// secondaryIndex is treated as a player id. Hits on the local player are ignored, and any
    /// other id must be in the map or the lookup throws.
    /// </summary>
    void OnPlayerHit(WeaponTargetState a) {
        if (a.secondaryIndex == _playerNode.playerTargetGameObjectComponent.playerId) {
            return;
        }
        
        var agentHealDataComponent = _aiPlayerIdToEntityMap[a.secondaryIndex];
        // Each new hit pushes the start time later again by secondsToWaitForHeal.
        agentHealDataComponent.startAutoHealTime = _elapsedTimeSec + _autoRegenHealthSettingsData.secondsToWaitForHeal;
        float missingHealth = PlayerStatus.GetMissingHealth(TargetType.Player, a.secondaryIndex);
        // The rate is fixed at hit time so the health missing now would be restored over
        // secondsToFullHeal. Example: missing 200 over 4 s gives 50 per second.
        agentHealDataComponent.autoHealRate = missingHealth / _autoRegenHealthSettingsData.secondsToFullHeal;
    }

    /// <summary>
    /// A heal event for an AI agent disarms its pending auto-heal; ids of the local player are
    /// ignored.
    /// </summary>
    void OnPlayerHealed(int a)
    {
        if (_playerNode.playerTargetGameObjectComponent.playerId == a)
        {
            return;
        }
        var aiAgentDataComponent = _aiPlayerIdToEntityMap[a];
        aiAgentDataComponent.startAutoHealTime = float.MaxValue;
    }

    /// <summary>
    /// Recording the respawn time opens the respawn window that Tick checks, for every id except
    /// the local player.
    /// </summary>
    void OnPlayerRespawnUpdated(SlotData a)
    {
        if (a.id != _playerNode.playerTargetGameObjectComponent.playerId)
        {
            _aiPlayerIdToEntityMap[a.id].respawnTime = _elapsedTimeSec;
        }
    }
    
    void OnAutoRegenHealthSettingsDataReceived(AutoRegenHealthSettingsData stData)
    {
        _autoRegenHealthSettingsData = stData;
    }

    AutoRegenHealthSettingsData _autoRegenHealthSettingsData;
    float _elapsedTimeSec;
    PlayerTargetNode _playerNode;
    FusionTowerCommand2 _autoRegenHealCommand;
    HardwareTargetPacket _autoRegenHealAction;
    float _enoughTimeToInitiateAutoHack;
    float _autoHackCompletionTimeSec;
    FasterList<AIAgentDataComponentsNode> _agentNodes = new FasterList<AIAgentDataComponentsNode>();
    Dictionary<int, IAutoRegenHealDataComponent> _aiPlayerIdToEntityMap = new Dictionary<int, IAutoRegenHealDataComponent>();
    /// <summary>
    /// Reused output buffer for ItemSelector, with a starting capacity of 128.
    /// </summary>
    List<HitTarget> _pointSources = new List<HitTarget>(128);
}
