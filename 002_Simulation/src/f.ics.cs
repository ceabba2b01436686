/*
 * Chooses an automatic aim point for the local player's weapons when the zoom input fires. Locally
 * owned PlayerNode2 nodes are kept in a dictionary by ID, and each ProfileNode's zoomPressed input
 * is subscribed. The inventory item-added event records the item the local player has equipped. On
 * zoom, each stored node whose weapon item equals that item gets a target from FindBestTarget
 * while fire2 is above zero, or has its target cleared otherwise. Nodes holding other items are
 * cleared as well, and the zoom observable is dispatched only when at least one target search ran.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ECS;
using UnityEngine;

internal sealed class AutoAimEngine : 
    IWaitForFrameworkDestruction, 
    IEngine, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>
{
    public AutoAimEngine(IntObservable4 observable)
    {
        _zoomObservable = observable;
    }

	/// <summary>
	/// Subscribes here because FrameworkEvents is injected after construction; OnFrameworkDestroyed
	/// removes the same handler.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		FrameworkEvents.AddItemAddedListener(OnItemEquipped);
	}
	
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		FrameworkEvents.RemoveItemAddedListener(OnItemEquipped);
	}

	public Svelto.ECS.IEngineNodeDB GetNodesDb()
	{
		return _nodesDB;
	}

	public Svelto.ECS.IEngineNodeDB nodesDB 
	{ 
		set 
		{ 
			_nodesDB = value;
		} 
	}
	
	public System.Type[] AcceptedNodes()
	{
		return new System.Type[]{ typeof(PlayerNode2), typeof(ProfileNode) };
	}
	
	/// <summary>
	/// Only PlayerNode2 nodes owned by the local player are tracked, and Dictionary.Add throws if
	/// the same ID is added twice. _localPlayerId takes the player id of the most recently added
	/// owned node.
	/// </summary>
	public void Add(INode obj)
	{
		if (obj is PlayerNode2)
		{
			PlayerNode2 node = obj as PlayerNode2;
			if (node.spk.IsOwnedByLocalPlayer())
			{
				_aimNodes.Add(node.ID, node);
				
				_localPlayerId = node.spk.GetPlayerId();
			}
		}
		else
		if (obj is ProfileNode)
		{
			ProfileNode node = obj as ProfileNode;
            node.playerInput.zoomPressed.subscribers += OnZoomPressed;
		}
	}
	
	/// <summary>
	/// Unsubscribes the handler added in Add, so a removed profile no longer triggers target
	/// searches.
	/// </summary>
	public void Remove(INode obj)
	{
		if (obj is PlayerNode2)
		{
			PlayerNode2 node = obj as PlayerNode2;
			if (_aimNodes.ContainsKey(node.ID))
			{
				_aimNodes.Remove(node.ID);
			}
        }
        else
		if (obj is ProfileNode)
		{
			ProfileNode node = obj as ProfileNode;
            node.playerInput.zoomPressed.subscribers -= OnZoomPressed;
        }
    }

    /// <summary>
    /// Equips by other players are ignored, so _equippedItem only tracks the local player's item.
    /// </summary>
    void OnItemEquipped(int playerId, ItemDescriptor itemDescriptor)
    {
        if (_localPlayerId == playerId)
        {
            _equippedItem = itemDescriptor;
        }
    }

    void OnZoomPressed(int playerId)
    {
		bool raycastExecuted;
		PlayerNode2 node;
        Rigidbody hit;

        // The profile lookup runs for every incoming playerId, before the local-player check
        // below. Any fire2 value above zero counts as zooming: 0.5 does, 0 does not.
        bool isZooming = GetNodesDb().QueryNode<ProfileNode>(playerId).playerInput.fire2 > 0.0F;

        raycastExecuted = false;

        if (playerId == _localPlayerId && _aimNodes.Count > 0)
        {
            System.Collections.Generic.Dictionary<int, PlayerNode2>.Enumerator enumerator;
            
			enumerator = _aimNodes.GetEnumerator();
            while (enumerator.MoveNext())
            {
				node = enumerator.Current.Value;

                // A node whose weapon item differs from the equipped one always loses its target,
                // so only the weapon in hand aims.
                if (node.spo.itemDescriptor.Equals(_equippedItem))
                {
                    hit = null;

                    if (isZooming)
                    {
                        hit = FindBestTarget(node);

                        raycastExecuted = true;
                    }
                    
                    if (hit != null)
                    {
                        node.spn.SetHasTarget(true);

                        node.spn.SetTargetPoint(hit.worldCenterOfMass);
                    }
                    else
                    {
                        node.spn.SetHasTarget(false);
                    }
                }
                else
                {
                    node.spn.SetHasTarget(false);
                }
            }

            // Dispatch depends on a search having run, not on a target being found; a zoom that
            // finds nobody still dispatches.
            if (raycastExecuted == true)
            {
                _zoomObservable.Dispatch(ref playerId);
            }
        }
    }

    /// <summary>
    /// Returns the best candidate's rigidbody, or null. Candidates are live players other than the
    /// agent's owner that TargetFilter.IsAlly accepts, that pass PlayerValidator.HasAmmo, that have
    /// a rigidbody, and that lie within maxRange of the first weapon transform.
    /// </summary>
    Rigidbody FindBestTarget(PlayerNode2 agent)
    {
    	Rigidbody target = null;

        Vector3 weaponPosition = agent.spl.GetWeaponTransforms()[0].position;

        int myID = agent.spk.GetOwnerPlayerId();

        IList<int> indices = TeamTargetRegistry.GetLivePlayerIds(TargetType.Player);

        Vector3 myPosition = RigidbodyLocator.GetRigidbody(TargetType.Player, _localPlayerId).worldCenterOfMass;

        // Starting at infinity means the first in-range candidate always becomes the best.
        float bestscore = float.PositiveInfinity;
        for (int tindex = 0; tindex < indices.Count; tindex++)
        {
            int index = indices[tindex];

            if (index == myID)
                continue;
            
            if (!TargetFilter.IsAlly(TargetType.Player, index))
                continue;

            int playerId = TargetIdResolver.GetSecondaryValue(TargetType.Player, index);

            if (!PlayerValidator.HasAmmo(TargetType.Player, playerId))
                continue;

            Rigidbody m = RigidbodyLocator.GetRigidbody(TargetType.Player, playerId);
            
            if (m == null)
                continue;

            Vector3 hisPosition = m.worldCenterOfMass;

            Vector3 direction = hisPosition - weaponPosition;
            // The squared length avoids a square root, and the range test squares maxRange to
            // match: maxRange 50 gives a limit of 2500.
            float distance = direction.sqrMagnitude;

            float maxRange = agent.spm.maxRange;

            bool isBestIfNotPlayer = distance < maxRange * maxRange;

            if (isBestIfNotPlayer)
            {
                // This direction runs from the local player's rigidbody centre of mass to
                // agent.spj.T.
                Vector3 cameraDir = (agent.spj.T.position - myPosition).normalized;

                direction.Normalize();

                // A dot of two unit vectors lies in [-1, 1]. Adding 2 keeps the divisor in [1, 3],
                // so it is always positive.
                float score = Vector3.Dot(direction, cameraDir);

                score += 2.0F;

                // Lower scores win. At squared distance 300, a candidate straight along cameraDir
                // scores 300 / 3 = 100, and one directly behind scores 300 / 1 = 300. Alignment
                // can therefore beat a candidate up to three times closer in squared distance.
                float finalscore = distance / score;

                if (finalscore < bestscore)
                {
                    bestscore = finalscore;
                    
                    target = m;
                }
            }
            
        }

        return target;
    }
    
    [Svelto.IoC.Inject]
    internal IPlayerValidator PlayerValidator
    { 
        get
        {
            return _playerValidator;
        }
        private set
        {
            _playerValidator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal RigidbodyLocator RigidbodyLocator
    {
        get
        {
            return _rigidbodyLocator;
        }
        private set
        {
            _rigidbodyLocator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetingService TargetFilter
    {
        get
        {
            return _targetFilter;
        }
        private set
        {
            _targetFilter = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal TargetLinkIndex TargetIdResolver    
    {
        get
        {
            return _targetIdResolver;
        }
        private set
        {
            _targetIdResolver = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ActiveTargetChecker TeamTargetRegistry
    {
        get
        {
            return _teamTargetRegistry;
        }        
        private set
        {
            _teamTargetRegistry = value;
        }
    }

    [Svelto.IoC.Inject]
    internal InventoryEvents FrameworkEvents
    {
        get
        {
            return _frameworkEvents;
        }
        set
        {
            _frameworkEvents = value;
        }
    }

    /// <summary>
    /// Set in Add and compared with event player ids to filter out other players.
    /// </summary>
    int _localPlayerId;
    
    ItemDescriptor _equippedItem;
    /// <summary>
    /// Locally owned aim nodes keyed by node ID, with an initial capacity of 24.
    /// </summary>
    System.Collections.Generic.Dictionary<int, PlayerNode2> _aimNodes = new System.Collections.Generic.Dictionary<int, PlayerNode2>(24);

	IntObservable4 _zoomObservable;
	
	Svelto.ECS.IEngineNodeDB _nodesDB;

    IPlayerValidator _playerValidator;
    RigidbodyLocator _rigidbodyLocator;
    TargetingService _targetFilter;
    TargetLinkIndex _targetIdResolver;
    ActiveTargetChecker _teamTargetRegistry;
    InventoryEvents _frameworkEvents;
}
