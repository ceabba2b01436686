/*
 * Plays teleport visuals for machines and hides the machines while they are in transit. Each added
 * teleport node subscribes to its view's start and end events and preallocates one pooled start,
 * end, trail and glow effect from its ally or enemy set. The first time a machine is seen, its
 * renderers and weapon trails are cached. A start event plays the start effect at the centre of
 * mass, attaches trail and glow to the rigidbody, and disables renderers and trails. An end event
 * plays the end effect and enables them again. Network blink events take the same path after
 * finding the node by player id.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;
using Xft;

    sealed class TeleportEffectsEngine : IEngine, INodesEngine, IQueryableNodeEngine
    {
        public TeleportEffectsEngine(PlayerBlinkedSubject blinkedSubject)
        {
            _blinkedSubject = blinkedSubject;
            // Network blink data reaches OnNetworkPlayerBlinked, which calls the same show methods
            // as the local view events.
            _blinkedSubject.AddAction(OnNetworkPlayerBlinked);

            // The factories read _currentPrefab when invoked, not when created, so the caller must
            // set _currentPrefab to the wanted prefab before any call that may build a new
            // instance.
            _createEffect = () =>
            {
                GameObject effect = EffectPool.AddRecycleOnDisableForParticles(_currentPrefab, true, true);
                effect.name = _currentPrefab.name;
                return effect;
            };

            // The trail is given one second more than the glow: with a teleport time of 2 the
            // trail receives 3 and the glow 2.
            _createTrailEffect = () =>
            {
                GameObject effect = EffectPool.AddRecycleOnDisableForLoopParticles(_currentPrefab, _teleportTime + 1f, true, true);
                effect.name = _currentPrefab.name;
                return effect;
            };

            _createGlowEffect = () =>
            {
                GameObject effect = EffectPool.AddRecycleOnDisableForLoopParticles(_currentPrefab, _teleportTime, true, true);
                effect.name = _currentPrefab.name;
                return effect;
            };
        }

        Type[] INodesEngine.AcceptedNodes()
        {
            return new Type[] { typeof(ComponentNode), typeof(RenderNode) };
        }

        void INodeEngine<INode>.Add(INode node)
        {
            if (node is ComponentNode)
            {
                ComponentNode teleportNode = node as ComponentNode;
                teleportNode.ModelViewRef.teleportStarted.subscribers += OnTeleportStarted;
                teleportNode.ModelViewRef.teleportEnded.subscribers += OnTeleportEnded;
                // _teleportTime is a single engine-wide field, so each added node overwrites it
                // and the factories use the value from the last node added.
                _teleportTime = teleportNode.MeshProviderRef.teleportTime;
                PreallocateEffects(teleportNode);

                int machineId = teleportNode.ChunkStateRef.machineId;
                // Renderers are cached once per machine id, and Remove never clears this cache, so
                // later nodes for the same machine reuse the first entry.
                if (!_renderers.ContainsKey(machineId))
                {
                    CacheRenderers(machineId, teleportNode.SoundBankRef.GetRigidbody());
                }
            }
        }

        /// <summary>
        /// Only the event subscriptions are undone; pooled effects and cached renderers stay.
        /// </summary>
        void INodeEngine<INode>.Remove(INode node)
        {
            if (node is ComponentNode)
            {
                ComponentNode teleportNode = node as ComponentNode;
                teleportNode.ModelViewRef.teleportStarted.subscribers -= OnTeleportStarted;
                teleportNode.ModelViewRef.teleportEnded.subscribers -= OnTeleportEnded;
            }
        }

        [Inject]
        internal GameObjectPool EffectPool { private get; set; }

        [Inject]
        internal PlayerRosterBuilder RendererProvider { private get; set; }

        IEngineNodeDB GetNodesDB()
        {
            return _nodesDB;
        }

        public IEngineNodeDB nodesDB
        {
            set { _nodesDB = value; }
        }

        void PreallocateEffects(ComponentNode node)
        {
            GameObject startEffect, endEffect, trailEffect, glowEffect;
            if (!node.ChunkStateRef.isEnemy)
            {
                startEffect = node.PhysicsViewRef.teleportStartEffectAlly;
                endEffect = node.PhysicsViewRef.teleportEndEffectAlly;
                trailEffect = node.PhysicsViewRef.teleportTrailEffectAlly;
                glowEffect = node.PhysicsViewRef.teleportGlowingCenterEffectAlly;
            }
            else
            {
                startEffect = node.PhysicsViewRef.teleportStartEffectEnemy;
                endEffect = node.PhysicsViewRef.teleportEndEffectEnemy;
                trailEffect = node.PhysicsViewRef.teleportTrailEffectEnemy;
                glowEffect = node.PhysicsViewRef.teleportGlowingCenterEffectEnemy;
            }

            // Each Preallocate call is preceded by setting _currentPrefab, because the factory it
            // receives builds from that field. Start and end share the plain factory.
            _currentPrefab = startEffect;
            EffectPool.Preallocate(startEffect.name, 1, _createEffect);
            _currentPrefab = endEffect;
            EffectPool.Preallocate(endEffect.name, 1, _createEffect);
            _currentPrefab = glowEffect;
            EffectPool.Preallocate(glowEffect.name, 1, _createGlowEffect);
            _currentPrefab = trailEffect;
            EffectPool.Preallocate(trailEffect.name, 1, _createTrailEffect);
        }

        void CacheRenderers(int machineId, Rigidbody rigidbody)
        {
            MachineState machineState = RendererProvider.GetPlayer(machineId);
            // Both caches are filled together here, so any machine id in _renderers is also in
            // _trails, which SetMachineVisible relies on.
            _renderers.Add(machineId, machineState.Renderers);

            // Unity's GetComponentsInChildren without an argument skips inactive objects, so
            // trails that are inactive at caching time are never toggled later.
            XWeaponTrail[] trails = rigidbody.gameObject.GetComponentsInChildren<XWeaponTrail>();
            _trails.Add(machineId, trails);
        }

        /// <summary>
        /// The start effect is played and the machine hidden before the trail and glow are
        /// attached.
        /// </summary>
        void OnTeleportStarted(ModelView view, int nodeId)
        {
            ShowStartEffect(nodeId);
            ShowTrailEffects(nodeId);
        }

        void OnTeleportEnded(ModelView view, int nodeId)
        {
            ShowEndEffect(nodeId);
        }

        /// <summary>
        /// A node id missing from the database does nothing, and the machine's visibility is left
        /// unchanged as well.
        /// </summary>
        void ShowEndEffect(int nodeId)
        {
            ComponentNode node;
            if (GetNodesDB().QueryNode<ComponentNode>(nodeId, out node))
            {
                GameObject effect;
                if (node.ChunkStateRef.isEnemy)
                {
                    effect = node.PhysicsViewRef.teleportEndEffectEnemy;
                }
                else
                {
                    effect = node.PhysicsViewRef.teleportEndEffectAlly;
                }

                PlayEffect(node, effect, false);
                // Visibility is restored only after the end effect has been placed.
                SetMachineVisible(node.ChunkStateRef.machineId, true);
            }
        }

        /// <summary>
        /// Trail and glow are both attached to the machine so that they follow it during the
        /// teleport.
        /// </summary>
        void ShowTrailEffects(int nodeId)
        {
            ComponentNode node;
            if (GetNodesDB().QueryNode<ComponentNode>(nodeId, out node))
            {
                GameObject trailEffect, glowEffect;
                if (node.ChunkStateRef.isEnemy)
                {
                    trailEffect = node.PhysicsViewRef.teleportTrailEffectEnemy;
                    glowEffect = node.PhysicsViewRef.teleportGlowingCenterEffectEnemy;
                }
                else
                {
                    trailEffect = node.PhysicsViewRef.teleportTrailEffectAlly;
                    glowEffect = node.PhysicsViewRef.teleportGlowingCenterEffectAlly;
                }

                PlayEffect(node, trailEffect, true);
                PlayEffect(node, glowEffect, true);
            }
        }

        void ShowStartEffect(int nodeId)
        {
            ComponentNode node;
            if (GetNodesDB().QueryNode<ComponentNode>(nodeId, out node))
            {
                GameObject effect;
                if (node.ChunkStateRef.isEnemy)
                {
                    effect = node.PhysicsViewRef.teleportStartEffectEnemy;
                }
                else
                {
                    effect = node.PhysicsViewRef.teleportStartEffectAlly;
                }

                PlayEffect(node, effect, false);
                // Hides every cached renderer and weapon trail of the machine until the end effect
                // runs.
                SetMachineVisible(node.ChunkStateRef.machineId, false);
            }
        }

        void PlayEffect(ComponentNode node, GameObject prefab, bool attachToMachine)
        {
            Rigidbody rigidbody = node.SoundBankRef.GetRigidbody();
            // Instances are taken from the pool by prefab name, so the pooled object must carry
            // the prefab's name, which the factories ensure.
            _currentPrefab = prefab;
            Func<GameObject> factory = _createEffect;
            if (attachToMachine)
            {
                factory = (prefab == node.PhysicsViewRef.teleportTrailEffectAlly || prefab == node.PhysicsViewRef.teleportTrailEffectEnemy) ? _createTrailEffect : _createGlowEffect;
            }
            GameObject effect = EffectPool.Use(prefab.name, factory);
            // A detached effect is placed once at the world centre of mass and stays there. An
            // attached effect is parented to the rigidbody at its local centerOfMass and moves
            // with the machine.
            if (!attachToMachine)
            {
                effect.transform.position = rigidbody.worldCenterOfMass;
            }
            else
            {
                effect.transform.parent = rigidbody.transform;
                effect.transform.localPosition = rigidbody.centerOfMass;
            }

            effect.SetActive(true);
        }

        void SetMachineVisible(int machineId, bool visible)
        {
            // Both indexers throw for a machine id that was never cached.
            FasterList<Renderer> renderers = _renderers[machineId];
            for (int i = 0; i < renderers.Count; i++)
            {
                renderers[i].enabled = visible;
            }

            XWeaponTrail[] trails = _trails[machineId];
            for (int i = 0; i < trails.Length; i++)
            {
                trails[i].enabled = visible;
            }
        }

        void OnNetworkPlayerBlinked(ref NetworkPlayerBlinkedData data)
        {
            // A linear scan finds the first node whose player id matches. If none matches, nothing
            // plays; otherwise the started flag chooses the start-plus-trail path or the end path,
            // the same as for view events.
            FasterReadOnlyListCast<INode, ComponentNode> nodes = GetNodesDB().QueryNodes<ComponentNode>();
            ComponentNode playerNode = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].ChunkStateRef.ownerId == data.playerId)
                {
                    playerNode = nodes[i];
                    break;
                }
            }

            if (playerNode == null)
            {
                return;
            }

            if (data.teleportStarted)
            {
                ShowStartEffect(playerNode.ID);
                ShowTrailEffects(playerNode.ID);
            }
            else
            {
                ShowEndEffect(playerNode.ID);
            }
        }

        float _teleportTime;
        /// <summary>
        /// Scratch state shared with the factory lambdas, which build whichever prefab it holds
        /// when they run.
        /// </summary>
        GameObject _currentPrefab;
        Func<GameObject> _createEffect;
        Func<GameObject> _createTrailEffect;
        Func<GameObject> _createGlowEffect;
        PlayerBlinkedSubject _blinkedSubject;
        IEngineNodeDB _nodesDB;

        /// <summary>
        /// Both dictionaries are keyed by machine id and filled together in CacheRenderers.
        /// </summary>
        Dictionary<int, XWeaponTrail[]> _trails = new Dictionary<int, XWeaponTrail[]>();
        Dictionary<int, FasterList<Renderer>> _renderers = new Dictionary<int, FasterList<Renderer>>();
    }
