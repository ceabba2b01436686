/*
 * Plays the visual and camera feedback for EMP stuns. Adding an EmpLocatorNode subscribes its
 * activation and glow-floor events and preallocates pooled effects. Stun changes on
 * MachineStunNode components, and network MachineStunnedData messages, spawn stun or recover
 * effects on the affected machine in ally or enemy variants. Every pooled effect is built by one
 * factory delegate that reads the shared _currentPrefab field when it runs, so each handler
 * assigns _currentPrefab before calling EffectPool.Use or Preallocate. On the locally owned
 * machine, camera effects are also toggled, depending on the quality level read at construction.
 */
using System;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using Svelto.Observer;
using UnityEngine;

internal sealed class EmpStunEffectsEngine : 
    IWaitForFrameworkDestruction, 
    IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>
{
    public EmpStunEffectsEngine(IActionRegistry actionRegistry)
    {
        _actionRegistry = actionRegistry;
        // Network stun messages are handled apart from component events and take their prefabs
        // from the last added EMP locator.
        _actionRegistry.AddAction(new ObserverAction<MachineStunnedData>(OnNetworkStunnedMachine));

        // The quality level name is read once here, so later quality changes do not affect
        // OnLocalMachineStunned.
        int currentLevel = QualitySettings.GetQualityLevel();

        _qualityLevelName = QualitySettings.names[currentLevel];
    }
    
    IEngineNodeDB GetNodesDb()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB 
    { 
        set 
        { 
            _nodesDB = value;
        } 
    }
    
    public void OnFrameworkDestroyed()
    {
        _actionRegistry.RemoveAction(new ObserverAction<MachineStunnedData>(OnNetworkStunnedMachine));
    }

    public System.Type[] AcceptedNodes()
    {
        return new System.Type[]{ typeof(EmpLocatorNode), typeof(ViewNode), typeof(MachineStunNode) };
    }
    
    public void Add(INode obj)
    {
        if (obj is EmpLocatorNode)
        {
            EmpLocatorNode node = obj as EmpLocatorNode;

            node.ajec.activateEmpStun.subscribers += OnEmpStunActivated;
            
            node.ajdy.playGlowFloorEffect.subscribers += OnGlowFloorEffect;

            PreallocateEffects(node);

            // Only the most recently added EmpLocatorNode is kept, and OnNetworkStunnedMachine
            // uses its prefabs.
            _empLocatorNode = node;
        }
        else
        if (obj is ViewNode)
        {
            ViewNode node = obj as ViewNode;

            _viewNode = node;
        }
        else if (obj is MachineStunNode)
        {
            MachineStunNode node = obj as MachineStunNode;

            // All three handlers receive every machineStunned event and each filters for itself.
            // OnMachineStunned acts when comp.stunned is true, OnMachineRecovered when it is
            // false, and OnLocalMachineStunned only for the locally owned machine.
            node.stunComponent.machineStunned.subscribers += OnMachineStunned;
            node.stunComponent.machineStunned.subscribers += OnMachineRecovered;
            node.stunComponent.machineStunned.subscribers += OnLocalMachineStunned;
        }
    }
    
    public void Remove(INode obj)
    {
        if (obj is EmpLocatorNode)
        {
            EmpLocatorNode node = obj as EmpLocatorNode;

            node.ajec.activateEmpStun.subscribers -= OnEmpStunActivated;

            node.ajdy.playGlowFloorEffect.subscribers -= OnGlowFloorEffect;
        }
        else
        if (obj is ViewNode)
        {
            _viewNode = null;
        }
        else if (obj is MachineStunNode)
        {
            MachineStunNode node = obj as MachineStunNode;

            node.stunComponent.machineStunned.subscribers -= OnMachineStunned;
            node.stunComponent.machineStunned.subscribers -= OnMachineRecovered;
            node.stunComponent.machineStunned.subscribers -= OnLocalMachineStunned;
        }
    }
    
    /// <summary>
    /// Calls EffectPool.Preallocate with 1 for each of the six machine-stun, recover and glow-floor
    /// prefabs, keyed by prefab name. The two main stun prefabs and two crack decals go to
    /// EffectPlayer.ssr and DecalPlayer.uor with argument 1.
    /// </summary>
    void PreallocateEffects(EmpLocatorNode node)
    {
        GameObject stunEffectPrefabAlly = node.ajdy.stunMainEffectAllyPrefab;
        GameObject stunEffectPrefabEnemy = node.ajdy.stunMainEffectEnemyPrefab;
        
        GameObject machineStunEffectPrefabAlly = node.ajdy.machineStunEffectAllyPrefab;
        GameObject machineStunEffectPrefabEnemy = node.ajdy.machineStunEffectEnemyPrefab;
        
        GameObject machineRecoverEffectPrefabAlly = node.ajdy.machineRecoverEffectAllyPrefab;
        GameObject machineRecoverEffectPrefabEnemy = node.ajdy.machineRecoverEffectEnemyPrefab;

        GameObject decalPrefabAlly = node.ajdy.crackDecalAllyPrefab;
        GameObject decalPrefabEnemy = node.ajdy.crackDecalEnemyPrefab;

        GameObject glowFloorEffectPrefabAlly = node.ajdy.glowFloorEffectAllyPrefab;
        GameObject glowFloorEffectPrefabEnemy = node.ajdy.glowFloorEffectEnemyPrefab;

        // The delegate captures the field, not its current value. It builds whatever
        // _currentPrefab holds when the pool invokes it, through AddRecycleOnDisableForParticles
        // with both flags true.
        _createEffect = delegate
        {
            GameObject go = GameObjectPoolExtensions.AddRecycleOnDisableForParticles(EffectPool, _currentPrefab, true, true);

            return go;
        };

        EffectPlayer.ssr(stunEffectPrefabAlly, 1);
        EffectPlayer.ssr(stunEffectPrefabEnemy, 1);
        
        DecalPlayer.uor(decalPrefabAlly, 1);
        DecalPlayer.uor(decalPrefabEnemy, 1);
        
        // Each assignment pairs with the Preallocate call after it: the pool key comes from the
        // prefab name, while the factory builds from the field.
        _currentPrefab = machineStunEffectPrefabAlly;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);

        _currentPrefab = machineStunEffectPrefabEnemy;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);

        _currentPrefab = machineRecoverEffectPrefabAlly;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);

        _currentPrefab = machineRecoverEffectPrefabEnemy;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);
        
        _currentPrefab = glowFloorEffectPrefabAlly;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);

        _currentPrefab = glowFloorEffectPrefabEnemy;
        EffectPool.Preallocate(_currentPrefab.name, 1, _createEffect);
    }

    /// <summary>
    /// Does nothing if the firing locator id is not in the node database. The ally or enemy variant
    /// follows node.ajea.isOnMyTeam. The main effect and crack decal both play at the locator's
    /// position and scale for its stunDuration.
    /// </summary>
    void OnEmpStunActivated(IEmpStunActivationComponent comp, int machineStunningEmpLocatorId)
    {
        EmpLocatorNode node;

        if (GetNodesDb().QueryNode<EmpLocatorNode>(machineStunningEmpLocatorId, out node))
        {
            GameObject decalPrefab;
            IEmpLocatorEffectsComponent machineLocatorEffect = node.ajdy;
            if (node.ajea.isOnMyTeam)
            {
                _currentPrefab = machineLocatorEffect.stunMainEffectAllyPrefab;

                decalPrefab = machineLocatorEffect.crackDecalAllyPrefab;
            }
            else
            { 
                _currentPrefab = machineLocatorEffect.stunMainEffectEnemyPrefab;

                decalPrefab = machineLocatorEffect.crackDecalEnemyPrefab;
            }

            Vector3 position = node.ajdz.empLocatorTransform.position;
            Vector3 scale = node.ajdz.empLocatorTransform.localScale;
            float duration = node.ajeb.stunDuration;
            
            EffectPlayer.sss(_currentPrefab, position, duration, scale);

            DecalPlayer.uos(decalPrefab, position, scale, duration);
        }
    }

    /// <summary>
    /// The glow effect is taken from the pool under the chosen prefab's name, placed at the event
    /// position with the locator's scale, and only then activated.
    /// </summary>
    void OnGlowFloorEffect(IEmpLocatorEffectsComponent comp, GlowFloorEffectData glowFloorEffect)
    {
        int machineStunningEmpLocatorId = glowFloorEffect.locatorId;
        Vector3 position = glowFloorEffect.position;

        EmpLocatorNode node;

        if (GetNodesDb().QueryNode<EmpLocatorNode>(machineStunningEmpLocatorId, out node))
        {
            IEmpLocatorEffectsComponent machineLocatorEffect = node.ajdy;
            if (node.ajea.isOnMyTeam)
                _currentPrefab = machineLocatorEffect.glowFloorEffectAllyPrefab;
            else
                _currentPrefab = machineLocatorEffect.glowFloorEffectEnemyPrefab;

            GameObject effect = EffectPool.Use(_currentPrefab.name, _createEffect);

            effect.transform.position = position;

            effect.transform.localScale = node.ajdz.empLocatorTransform.localScale;

            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only when a stun begins, and only if both the stunning locator and the machine are in
    /// the node database. Ally status comes from mapping the machine ID through TeamResolver and
    /// asking TeamMateChecker, not from the locator's team flag.
    /// </summary>
    void OnMachineStunned(IMachineStunComponent comp, int ID)
    {
        if (comp.stunned)
        {
            MachineStunNode node;
            EmpLocatorNode node2;
            if (GetNodesDb().QueryNode<EmpLocatorNode>(comp.stunningEmpLocator, out node2) && GetNodesDb().QueryNode<MachineStunNode>(ID, out node))
            {
                bool ownedByMe;

                int y = TeamResolver.GetValue(TargetType.Player, ID);

                ownedByMe = TeamMateChecker.IsAlly(TargetType.Player, y);

                if (ownedByMe)
                {
                    _currentPrefab = node2.ajdy.machineStunEffectAllyPrefab;
                }
                else
                {
                    _currentPrefab = node2.ajdy.machineStunEffectEnemyPrefab;
                }
                
                GameObject effect = EffectPool.Use(_currentPrefab.name, _createEffect);
                // Parenting to the machine's rigidbody makes the effect follow it.
                // Rigidbody.centerOfMass is relative to that transform, so using it as
                // localPosition places the effect at the centre of mass.
                effect.transform.parent = node.positionComponent.GetRigidbody().transform;
                effect.transform.localPosition = node.positionComponent.GetRigidbody().centerOfMass;
                effect.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Mirrors OnMachineStunned for comp.stunned false, choosing the recover prefabs of the locator
    /// that caused the stun.
    /// </summary>
    void OnMachineRecovered(IMachineStunComponent comp, int ID)
    {
        if (!comp.stunned)
        {
            MachineStunNode node;
            EmpLocatorNode node2;
            if (GetNodesDb().QueryNode<EmpLocatorNode>(comp.stunningEmpLocator, out node2) && GetNodesDb().QueryNode<MachineStunNode>(ID, out node))
            {
                bool ownedByMe;

                int y = TeamResolver.GetValue(TargetType.Player, ID);

                ownedByMe = TeamMateChecker.IsAlly(TargetType.Player, y);

                if (ownedByMe)
                {
                    _currentPrefab = node2.ajdy.machineRecoverEffectAllyPrefab;
                }
                else
                {
                    _currentPrefab = node2.ajdy.machineRecoverEffectEnemyPrefab;
                }

                GameObject effect = EffectPool.Use(_currentPrefab.name, _createEffect);
                effect.transform.parent = node.positionComponent.GetRigidbody().transform;
                effect.transform.localPosition = node.positionComponent.GetRigidbody().centerOfMass;
                effect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles network stun state for machines that have a PlayerNode7. The message carries no
    /// locator id, so prefabs come from _empLocatorNode, which requires an EmpLocatorNode to have
    /// been added. isStunned picks stun or recover, and ally status picks the variant: an ally
    /// recovering gets machineRecoverEffectAllyPrefab.
    /// </summary>
    void OnNetworkStunnedMachine(ref MachineStunnedData data)
    {
        PlayerNode7 qm;

        if (GetNodesDb().QueryNode<PlayerNode7>(data.machineId, out qm))
        {
            EmpLocatorNode node = _empLocatorNode;

            bool ownedByMe;

            int y = TeamResolver.GetValue(TargetType.Player, data.machineId);

            ownedByMe = TeamMateChecker.IsAlly(TargetType.Player, y);

            if (!data.isStunned)
            {
                if (ownedByMe)
                {
                    _currentPrefab = node.ajdy.machineRecoverEffectAllyPrefab;
                }
                else
                {
                    _currentPrefab = node.ajdy.machineRecoverEffectEnemyPrefab;
                }
            }
            else
            {
                if (ownedByMe)
                {
                    _currentPrefab = node.ajdy.machineStunEffectAllyPrefab;
                }
                else
                {
                    _currentPrefab = node.ajdy.machineStunEffectEnemyPrefab;
                }
            }

            GameObject effect = EffectPool.Use(_currentPrefab.name, _createEffect);
            effect.transform.parent = qm.payload.GetRigidbody().transform;
            effect.transform.localPosition = qm.payload.GetRigidbody().centerOfMass;
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// Only the locally owned machine sets the view's effects scripts and camera stun sound object
    /// to match comp.stunned. This happens only when the quality level name differs from all three
    /// strings returned by GetString. It uses _viewNode, so a ViewNode must have been added.
    /// </summary>
    void OnLocalMachineStunned(IMachineStunComponent comp, int ID)
    {
        MachineStunNode stunNode;

        if (GetNodesDb().QueryNode<MachineStunNode>(ID, out stunNode))
        {
            if (stunNode.movementComponent.ownedByMe)
            {
                if (_qualityLevelName != ObfuscatedStrings.GetString(1517135675) && _qualityLevelName != ObfuscatedStrings.GetString(1517135657) && _qualityLevelName != ObfuscatedStrings.GetString(1517135644))
                {
                    _viewNode.thumbnailResultComponent.enableEffectsScripts = comp.stunned;
                    _viewNode.thumbnailResultComponent.cameraStunSoundObject.SetActive(comp.stunned);
                }
            }
        }
    }

    /// <summary>
    /// Shared by PreallocateEffects, every handler and the _createEffect delegate; it holds the
    /// prefab chosen by the latest call.
    /// </summary>
    GameObject _currentPrefab;
    Func<GameObject> _createEffect;
    IActionRegistry _actionRegistry;
    EmpLocatorNode _empLocatorNode;
    ViewNode _viewNode;
    string _qualityLevelName;

    [Svelto.IoC.Inject]
    internal GameObjectPool EffectPool
    {
        private get
        {
            return _effectPool;
        }
        set
        {
            _effectPool = value;
        }
    }

    [Svelto.IoC.Inject]
    internal azi EffectPlayer
    {
        private get
        {
            return _effectPlayer;
        }
        set
        {
            _effectPlayer = value;
        }
    }

    [Svelto.IoC.Inject]
    internal bfe DecalPlayer
    {
        private get
        {
            return _decalPlayer;
        }
        set
        {
            _decalPlayer = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetLinkIndex TeamResolver
    {
        private get
        {
            return _teamResolver;
        }
        set
        {
            _teamResolver = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetingService TeamMateChecker
    {
        private get
        {
            return _teamMateChecker;
        }
        set
        {
            _teamMateChecker = value;
        }
    }

    GameObjectPool _effectPool;
    azi _effectPlayer;
    bfe _decalPlayer;
    TargetLinkIndex _teamResolver;
    TargetingService _teamMateChecker;
    IEngineNodeDB _nodesDB;
}
