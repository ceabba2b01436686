/*
 * Tracks a power reserve for each AI bot, keyed by player id. Each bot starts full at a maximum
 * taken from a power curve for its CPU, refills every physics tick and loses its weapon's
 * consumption each time that weapon fires. Two kinds of weapon node, EmptyOperationRequest and
 * ConfigHolder, store a per-player weapon consumption and subscribe to power-state events, while
 * agent nodes register the power component. Because weapon and agent nodes can arrive in either
 * order, consumption is cached per player and copied by whichever arrives second. The power curve
 * comes from a service request started on injection, and Add and PhysicsTick both read it.
 */
using Svelto.ECS;
using System.Collections.Generic;
using UnityEngine;
using Svelto.ServiceLayer;
using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using Simulation.SinglePlayer;
using Simulation.SinglePlayer.PowerConsumption;

    sealed class AIPowerConsumptionEngine : IEngine, INodesEngine, IQueryableNodeEngine, IPhysicallyTickable, IWaitForFrameworkDestruction, IInjectionListener
    {
        public void OnDependenciesInjected()
        {
            // Id-updated events refill the matching bot to full power; OnFrameworkDestroyed
            // removes this handler again.
            NetworkEvents.AddOnIdUpdated(OnReset);

            IRequestCompletion requestCpuCallback = RequestFactory.Create<IRequestCompletion>();
            requestCpuCallback.SetAnswer(new ServiceAnswer<PowerCurve>(OnGetCpu));
            requestCpuCallback.Execute();
        }

        public Type[] AcceptedNodes()
        {
            return new Type[] { typeof(AIAgentDataComponentsNode), typeof(EmptyOperationRequest), typeof(ConfigHolder) };
        }

        public void Add(INode node)
        {
            if (node is EmptyOperationRequest)
            {
                EmptyOperationRequest _node = node as EmptyOperationRequest;
                // Only weapons whose cooldown reports IsPlayer are subscribed and cached, and
                // Remove applies the same check before unsubscribing.
                if (_node.cooldown.IsPlayer())
                {
                    _node.physics.GetShotIsGoingToBeFired().subscribers += OnWeaponFireEvent;

                    SetWeaponPowerConsumption(_node);
                }
            }
            else if (node is ConfigHolder)
            {
                ConfigHolder _node = node as ConfigHolder;
                if (_node.cooldown.IsPlayer())
                {
                    _node.physics.GetShotIsGoingToBeFired().subscribers += OnWeaponFireEvent;

                    SetWeaponPowerConsumption(_node);
                }
            }
            else if (node is AIAgentDataComponentsNode)
            {
                AIAgentDataComponentsNode iNode = node as AIAgentDataComponentsNode;
                // Maximum power is the bot's CPU from the config infos indexed by player id, cast
                // to uint and mapped through the power curve, so the config must have an entry for
                // this id.
                iNode.aiPowerConsumptionComponent.maxPower = _powerConsumptionConstantsProvider.Evaluate((uint)BotDataProvider.GetAiConfigInfos()[iNode.aiBotIdData.playerId].Cpu);
                iNode.aiPowerConsumptionComponent.power = iNode.aiPowerConsumptionComponent.maxPower;
                // Covers a weapon node added before its agent, whose consumption is already
                // waiting in the cache.
                if (_playersCurrentWeaponPowerConsumption.ContainsKey(iNode.aiBotIdData.playerId))
                {
                    iNode.aiPowerConsumptionComponent.currentWeaponPowerConsumption = _playersCurrentWeaponPowerConsumption[iNode.aiBotIdData.playerId];
                }

                // Indexed assignment replaces an earlier node with the same player id rather than
                // throwing.
                _playersAIAgentDataComponentsNode[iNode.aiBotIdData.playerId] = iNode;
            }
        }

        public void Remove(INode node)
        {
            if (node is EmptyOperationRequest)
            {
                EmptyOperationRequest _node = node as EmptyOperationRequest;
                if (_node.cooldown.IsPlayer())
                {
                    _node.physics.GetShotIsGoingToBeFired().subscribers -= OnWeaponFireEvent;
                }
            }
            else if (node is ConfigHolder)
            {
                ConfigHolder _node = node as ConfigHolder;
                if (_node.cooldown.IsPlayer())
                {
                    _node.physics.GetShotIsGoingToBeFired().subscribers -= OnWeaponFireEvent;
                }
            }
            else if (node is AIAgentDataComponentsNode)
            {
                AIAgentDataComponentsNode iNode = node as AIAgentDataComponentsNode;
                // The cached weapon consumption is kept, so an agent later re-added with this id
                // picks it up again.
                _playersAIAgentDataComponentsNode.Remove(iNode.aiBotIdData.playerId);
            }
        }

        public void PhysicsTick(float deltaSec)
        {
            foreach (var iNode in _playersAIAgentDataComponentsNode)
            {
                var aiPowerConsumptionComponent = iNode.Value.aiPowerConsumptionComponent;

                // Refill per tick is a fraction of max power per second: with rate 0.1, max 200
                // and deltaSec 0.02 the gain is 0.4. The clamp caps power at max and also lifts a
                // negative value left by firing, so -5 becomes -4.6 and then 0.
                float newPower = aiPowerConsumptionComponent.power + _powerConsumptionConstantsProvider.loadingBatteryPowerPerSecond * aiPowerConsumptionComponent.maxPower * deltaSec;
                newPower = Mathf.Clamp(newPower, 0f, aiPowerConsumptionComponent.maxPower);

                aiPowerConsumptionComponent.power = newPower;
            }
        }

        public IEngineNodeDB nodesDB { private get; set; }

        public IEngineNodeDB GetNodesDB()
        {
            return nodesDB;
        }

        public void OnFrameworkDestroyed()
        {
            NetworkEvents.RemoveOnIdUpdated(OnReset);
        }

        /// <summary>
        /// Accepts both weapon node kinds through ComponentNode5. It always updates the cache, and
        /// updates the live agent only if that agent is already registered.
        /// </summary>
        void SetWeaponPowerConsumption(ComponentNode5 node)
        {
            _playersCurrentWeaponPowerConsumption[node.cooldown.ownerId] = node.visibility.GetFactor();

            AIAgentDataComponentsNode iNode;
            if (_playersAIAgentDataComponentsNode.TryGetValue(node.cooldown.ownerId, out iNode))
            {
                iNode.aiPowerConsumptionComponent.currentWeaponPowerConsumption = node.visibility.GetFactor();
            }
        }

        void OnReset(int playerId)
        {
            AIAgentDataComponentsNode iNode;
            if (_playersAIAgentDataComponentsNode.TryGetValue(playerId, out iNode))
            {
                iNode.aiPowerConsumptionComponent.power = iNode.aiPowerConsumptionComponent.maxPower;
            }
        }

        /// <summary>
        /// The event gives an entity id, which is looked up first as an EmptyOperationRequest and
        /// then as a ConfigHolder; an id matching neither is ignored.
        /// </summary>
        void OnWeaponFireEvent(IHealthSource source, int weaponEntityID)
        {
            EmptyOperationRequest aiWeaponNode;
            if (GetNodesDB().QueryNode<EmptyOperationRequest>(weaponEntityID, out aiWeaponNode))
            {
                int id = aiWeaponNode.cooldown.ownerId;
                OnWeaponFire(aiWeaponNode, id);
            }
            else
            {
                ConfigHolder networkWeaponNode;
                if (GetNodesDB().QueryNode<ConfigHolder>(weaponEntityID, out networkWeaponNode))
                {
                    int id = networkWeaponNode.cooldown.ownerId;
                    OnWeaponFire(networkWeaponNode, id);
                }
            }
        }

        void OnWeaponFire(ComponentNode5 node, int id)
        {
            // The indexer throws if no agent node is registered for the weapon's player id.
            IAIPowerConsumptionComponent agentData = _playersAIAgentDataComponentsNode[id].aiPowerConsumptionComponent;

            // No lower bound is applied here, so power may go negative until the next PhysicsTick
            // clamps it to zero.
            agentData.power -= node.visibility.GetFactor();
        }

        void OnGetCpu(PowerCurve cpu)
        {
            _powerConsumptionConstantsProvider = cpu;
        }

        float GetMaxPower(uint cpu)
        {
            var maxPower = _powerConsumptionConstantsProvider.Evaluate(cpu);

            return maxPower;
        }

        /// <summary>
        /// Live agent nodes keyed by player id; PhysicsTick refills each one.
        /// </summary>
        Dictionary<int, AIAgentDataComponentsNode> _playersAIAgentDataComponentsNode = new Dictionary<int, AIAgentDataComponentsNode>();
        /// <summary>
        /// Weapon consumption per player id, kept even when no agent exists for that player.
        /// </summary>
        Dictionary<int, float> _playersCurrentWeaponPowerConsumption = new Dictionary<int, float>();

        PowerCurve _powerConsumptionConstantsProvider;

        [Inject]
        public IServiceRequestFactory RequestFactory { private get; set; }
        [Inject]
        public MachineEventRelay NetworkEvents { private get; set; }
        [Inject]
        public PlayerTeamService BotDataProvider { private get; set; }
    }
