/*
 * Runs weapon spin-up per machine. Spin nodes are grouped by machine id as the framework adds and
 * removes them, and spin state is read through each machine's config node. UpdateSpinningSpeed
 * restarts spin-up when the constructor's observer fires or when a health source's
 * spinning-clients notification fires. Identity changes on each node adjust the spinner count.
 * Each Tick moves every machine's spin percentage up or down, drains the vehicle's target speed
 * while an active weapon spins up, and copies the percentage into the weapon controller's spread
 * multiplier. OnFrameworkDestroyed undoes the observer subscription made in the constructor.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Ticker;
using Svelto.Tasks;
using Svelto.WeakEvents;
using UnityEngine;
using Utility;

internal sealed class SpinStateEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, ITickable
    {
        public SpinStateEngine(EventObserver deathNotificationPublisher)
        {
            _deathNotificationPublisher = deathNotificationPublisher;

            _deathNotificationPublisher.AddAction(OnModeSyncStarted);

            _idToSpinningNodes = new Dictionary<int, FasterList<WeaponSpinNode>>();
        }

        /// <summary>
        /// All node queries in this engine go through the database set here.
        /// </summary>
        public IEngineNodeDB nodesDB
        {
            set { _enginesRoot = value; }
        }


        IEngineNodeDB nodeDB
        {
            get { return _enginesRoot; }
        }


        [Inject]
        internal WeaponStateController TimeSource
        {
            private get { return _weaponStateController; }
            set { _weaponStateController = value; }
        }


        public void OnFrameworkDestroyed()
        {
            _deathNotificationPublisher.RemoveAction(OnModeSyncStarted);
        }


        public Type[] AcceptedNodes()
        {
            return new Type[]
            {
            typeof(WeaponSpinNode),
            typeof(PlatoonNode)
            };
        }

        public void Add(INode node)
        {
            // Only one vehicle speed node is kept: a later PlatoonNode replaces the earlier one,
            // and removing any PlatoonNode clears it.
            if (node is WeaponSpinNode)
            {
                AddNode(node as WeaponSpinNode);
            }
            else if (node is PlatoonNode)
            {
                _vehicleSpeedNode = node as PlatoonNode;
            }
        }

        public void Remove(INode node)
        {
            if (node is WeaponSpinNode)
            {
                RemoveNode(node as WeaponSpinNode);
            }
            else if (node is PlatoonNode)
            {
                _vehicleSpeedNode = null;
            }
        }

        void OnModeSyncStarted(ref CubeTypeMessage message)
        {
            WeaponSpinNode node;

            if (nodeDB.QueryNode(message.nodeId, out node))
            {
                UpdateSpinningSpeed(node.ChunkData.machineId);
            }
        }

        /// <summary>
        /// Groups the node under its machine id, creating the list on first use, and subscribes it
        /// to the two change sources that drive spin state. RemoveNode undoes both subscriptions
        /// but leaves an emptied list in the dictionary.
        /// </summary>
        private void AddNode(WeaponSpinNode node)
        {
            FasterList<WeaponSpinNode> nodes;
            if (!_idToSpinningNodes.TryGetValue(node.ChunkData.machineId, out nodes))
            {
                nodes = new FasterList<WeaponSpinNode>();
                _idToSpinningNodes[node.ChunkData.machineId] = nodes;
            }
            nodes.Add(node);

            node.HealthSource.notifiySpinningClients.subscribers += EnableSpinningClientOnClients;
            node.Identity.OnSetChanged().NotifyOnDataChange(OnSpinningStateChange);
        }

        private void RemoveNode(WeaponSpinNode node)
        {
            FasterList<WeaponSpinNode> nodes;
            if (_idToSpinningNodes.TryGetValue(node.ChunkData.machineId, out nodes))
            {
                nodes.Remove(node);
            }

            node.HealthSource.notifiySpinningClients.subscribers -= EnableSpinningClientOnClients;
            node.Identity.OnSetChanged().StopNotifyOnDataChange(OnSpinningStateChange);
        }

        /// <summary>
        /// Each set notification increments numberActiveSpinners. While the percentage is still 0,
        /// no start event is sent here, and UpdateSpinningSpeed sends spinStarted instead. A
        /// spinner joining a machine that is already turning (percentage above 0) gets spinStarted
        /// at once.
        /// </summary>
        void OnSpinningStateChange(int vehicleID, bool isSpinning)
        {
            if (isSpinning)
            {
                SpinConfigNode configNode;
                if (nodeDB.QueryNode(vehicleID, out configNode))
                {
                    var spinningComponent = configNode.weaponData.GetOutput();
                    spinningComponent.numberActiveSpinners++;

                    WeaponSpinNode spinNode;
                    if (spinningComponent.elapsedSpinningPercentage > 0 && nodeDB.QueryNode(vehicleID, out spinNode))
                    {
                        spinNode.SpinEvents.spinStarted.Dispatch(ref vehicleID);
                    }
                }
            }
            else
            {
                SpinConfigNode configNode;
                if (nodeDB.QueryNode(vehicleID, out configNode))
                {
                    var spinningComponent = configNode.weaponData.GetOutput();

                    WeaponSpinNode spinNode;
                    if (spinningComponent.elapsedSpinningPercentage >= 0 && nodeDB.QueryNode(vehicleID, out spinNode))
                    {
                        spinNode.SpinEvents.spinStopped.Dispatch(ref vehicleID);
                    }

                    // The count never goes below 0. Once it reaches 0, the spin is reset
                    // immediately instead of winding down; for example, two spinners stopping take
                    // the count from 2 to 1 to 0 and zero the percentage.
                    spinningComponent.numberActiveSpinners = Math.Max(spinningComponent.numberActiveSpinners - 1, 0);
                    if (spinningComponent.numberActiveSpinners == 0)
                    {
                        spinningComponent.elapsedSpinningPercentage = 0;
                        spinningComponent.isGoingUp = false;
                    }
                }
            }
        }

        void EnableSpinningClientOnClients(IHealthSource healthSource, int vehicleID)
        {
            WeaponSpinNode node;
            if (nodeDB.QueryNode(vehicleID, out node))
            {
                UpdateSpinningSpeed(node.ChunkData.machineId);
            }
        }

        public void Tick(float deltaSec)
        {
            var spinningEntities = nodeDB.QueryNodesFromGroups<SpinConfigNode>();
            for (int i = 0; i < spinningEntities.Count; i++)
            {
                var spinningEntity = spinningEntities[i];
                var spinningComponent = spinningEntity.weaponData.GetOutput();

                // Machines with no active spinners skip the up/down update, but an active weapon
                // still copies its current percentage to the spread multiplier each tick.
                if (spinningComponent.numberActiveSpinners != 0)
                {
                    UpdateSpinningState(spinningComponent, deltaSec, spinningEntity);

                    if (spinningEntity.Weapon.isActive)
                    {
                        SlowDownVehicleIfNeeded(spinningComponent, deltaSec, spinningEntity.Weapon.machineId);
                    }
                }

                if(spinningEntity.Weapon.isActive)
                {
                    float newSpinValue = spinningComponent.elapsedSpinningPercentage;
                    TimeSource.SpreadMultiplier = newSpinValue;
                }
            }
        }

        /// <summary>
        /// The spin-up window becomes the larger of the stored value and the machine's modifier.
        /// While going up and the time since the last trigger is within that window, the percentage
        /// rises; otherwise it falls and isGoingUp is cleared. With a window of 1, a trigger keeps
        /// spin-up going for about one second of ticks before wind-down starts.
        /// </summary>
        private void UpdateSpinningState(TargetSearchSettings spinningComponent, float deltaSec, SpinConfigNode spinningEntity)
        {
            int targetId = spinningEntity.Weapon.machineId;

            float maxSpeed = GetSpinningModifier(targetId);

            if (maxSpeed >= spinningComponent.currentSpinValue)
            {
                spinningComponent.currentSpinValue = maxSpeed;
            }

            float targetSpinUpTime = spinningEntity.weaponStats.spinUpTime;
            float targetSpinDownTime = spinningEntity.weaponStats.spinDownTime;

            if (spinningComponent.isGoingUp && spinningComponent.elapsedCurrentSpinUpTime <= spinningComponent.currentSpinValue)
            {
                IncrementTimerTowards(spinningComponent, deltaSec, targetSpinUpTime);
            }
            else
            {
                DecrementTimerTowards(spinningComponent, deltaSec, targetSpinDownTime, targetId);
            }
        }


        void IncrementTimerTowards(TargetSearchSettings spinningComponent, float deltaSec, float timeToFill)
        {
            spinningComponent.elapsedCurrentSpinUpTime += deltaSec;
            // The rise is not clamped. With spinUpTime 2 and a 0.5 s tick, each step adds 0.25, so
            // from 0.9 one step leaves 1.15. A zero or negative time jumps straight to 1.
            if (spinningComponent.elapsedSpinningPercentage < 1)
            {
                if (timeToFill > 0)
                {
                    spinningComponent.elapsedSpinningPercentage += deltaSec / timeToFill;
                }
                else
                {
                    spinningComponent.elapsedSpinningPercentage = 1;
                }
            }
        }

        void DecrementTimerTowards(TargetSearchSettings spinningComponent, float deltaSec, float timeToFill, int vehicleId)
        {
            // Falling always ends spin-up, so only a new trigger through UpdateSpinningSpeed sets
            // isGoingUp again.
            spinningComponent.isGoingUp = false;
            if (spinningComponent.elapsedSpinningPercentage > 0)
            {
                if (timeToFill > 0)
                {
                    spinningComponent.elapsedSpinningPercentage -= deltaSec / timeToFill;
                }
                else
                {
                    spinningComponent.elapsedSpinningPercentage = 0;
                }

                // Reaching 0 sends spinStopped to spinners whose identity is not set, then clamps,
                // so an overshoot such as -0.1 is stored as 0.
                if (spinningComponent.elapsedSpinningPercentage <= 0)
                {
                    EndSpinning(vehicleId);

                    spinningComponent.elapsedSpinningPercentage = 0;
                }
            }
        }

        private void EndSpinning(int vehicleId)
        {
            // Indexing the dictionary needs a list registered for this machine id.
            var spinners = _idToSpinningNodes[vehicleId];
            for (int i = 0; i < spinners.Count; i++)
            {
                var spiner = spinners[i];
                if (!spiner.Identity.IsSet())
                {
                    var info = spiner.ID;
                    spiner.SpinEvents.spinStopped.Dispatch(ref info);
                }
            }
        }

        private void UpdateSpinningSpeed(int vehicleId)
        {
            // Each trigger resets the spin-up timer and window. Start events go out only when the
            // machine was fully stopped, and only to spinners whose identity is not set.
            var spinningComponent = nodeDB.QueryNodeFromGroup<SpinConfigNode>(vehicleId).weaponData.GetOutput();

            spinningComponent.elapsedCurrentSpinUpTime = 0;
            spinningComponent.isGoingUp = true;
            spinningComponent.currentSpinValue = GetSpinningModifier(vehicleId);

            if (spinningComponent.elapsedSpinningPercentage <= 0)
            {
                var nodes = _idToSpinningNodes[vehicleId];
                for (int i = 0; i < nodes.Count; i++)
                {
                    var spinner = nodes[i];
                    if (!spinner.Identity.IsSet())
                    {
                        int v = spinner.ID;
                        spinner.SpinEvents.spinStarted.Dispatch(ref v);
                    }
                }
            }
        }

        private void SlowDownVehicleIfNeeded(TargetSearchSettings spinningComponent, float deltaSec, int vehicleId)
        {
            if (spinningComponent.isGoingUp)
            {
                // Uses the machine's first spin node and needs a vehicle speed node to have been
                // added. Target speed falls by factor times delta and is floored at 0; for
                // example, factor 2 over a 0.1 s tick lowers it by 0.2.
                var firstNode = _idToSpinningNodes[vehicleId][0];
                var drainSpeed = firstNode.Attachment.GetFactor();

                _vehicleSpeedNode.vehicle.targetSpeed = Math.Max(0f, _vehicleSpeedNode.vehicle.targetSpeed - drainSpeed * deltaSec);
            }
        }

        float GetSpinningModifier(int vehicleId)
        {
            // Reads only the machine's first spin node, so the list must be non-empty; an inactive
            // chunk gives a window of 1.
            var firstNode = _idToSpinningNodes[vehicleId][0];

            if (firstNode.ChunkData.isActive)
            {
                return firstNode.SpeedData.GetScale();
            }
            return 1;
        }

        /// <summary>
        /// Keyed by machine id; lists are created on demand and never removed.
        /// </summary>
        Dictionary<int, FasterList<WeaponSpinNode>> _idToSpinningNodes;
        EventObserver _deathNotificationPublisher;
        PlatoonNode _vehicleSpeedNode;
        IEngineNodeDB _enginesRoot;
        WeaponStateController _weaponStateController;
    }
