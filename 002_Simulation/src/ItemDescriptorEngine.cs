/*
 * Tracks item-descriptor instances, keyed by entity ID, for ChatNode entities whose weapon is
 * owned by the local player; other nodes are ignored throughout. Add and Remove register these
 * nodes and subscribe to or unsubscribe from their inventory-set change events.
 * EntityInInventoryChanged then updates the registry and dispatches a signal when AddInstance
 * returns 1 or RemoveInstance returns 0.
 */
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;

sealed class ItemDescriptorEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    private ItemObservable2 _partHealthUpdaterSignal;
    private ItemDescriptorObservable _partHealthTargetChangedSignal;
    private TargetingService _targetingService;
    private ItemInstanceRegistry _partHealthUpdaterData = new ItemInstanceRegistry();
    /// <summary>
    /// Maps entity ID to its node, so the change callback, which receives only the ID, can find the
    /// node again.
    /// </summary>
    private Dictionary<int, ChatNode> _entityHashMap = new Dictionary<int, ChatNode>();

    public ItemDescriptorEngine(ItemObservable2 partHealthUpdaterSignal, ItemDescriptorObservable partHealthTargetChangedSignal) {
        _partHealthUpdaterSignal = partHealthUpdaterSignal;
        _partHealthTargetChangedSignal = partHealthTargetChangedSignal;
    }

    [Inject]
    internal TargetingService ItemRegistry
    {
        private get { return _targetingService; }
        set { _targetingService = value; }
    }

    public System.Type[] AcceptedNodes()
    {
        return new [] { typeof(ChatNode) };
    }

    /// <summary>
    /// Registers the instance right away, before any inventory change is seen. Adding the same ID
    /// twice throws in _entityHashMap.
    /// </summary>
    public void Add(INode node)
    {
        var partHealthUpdateNode = node as ChatNode;

        if (partHealthUpdateNode.akor.weaponOwnedByMe)
        {
            _partHealthUpdaterData.AddInstance(partHealthUpdateNode.akos.itemDescriptor, partHealthUpdateNode.ID, partHealthUpdateNode);
            _entityHashMap.Add(partHealthUpdateNode.ID, partHealthUpdateNode);

            partHealthUpdateNode.akoq.OnSetChanged().NotifyOnDataChange(EntityInInventoryChanged);
        }
    }

    public void Remove(INode node)
    {
        var partHealthUpdateNode = node as ChatNode;

        if (partHealthUpdateNode.akor.weaponOwnedByMe)
        {
            _partHealthUpdaterData.RemoveInstance(partHealthUpdateNode.akos.itemDescriptor, partHealthUpdateNode.ID);
            _entityHashMap.Remove(partHealthUpdateNode.ID);

            // Unsubscribing here keeps the callback from firing for an ID that is no longer in
            // _entityHashMap, where the lookup would throw.
            partHealthUpdateNode.akoq.OnSetChanged().StopNotifyOnDataChange(EntityInInventoryChanged);
        }
    }

    /// <summary>
    /// If AddInstance returns 1, _partHealthTargetChangedSignal is dispatched with the descriptor.
    /// If RemoveInstance returns 0, _partHealthUpdaterSignal is dispatched. Any other return value
    /// dispatches nothing.
    /// </summary>
    void EntityInInventoryChanged(int ID, bool isInInventory)
    {
        var entityView = _entityHashMap[ID];

        if (entityView.akor.weaponOwnedByMe)
        {
            ItemDescriptor itemDescriptor = entityView.akos.itemDescriptor;

            if (isInInventory)
            {
                if (_partHealthUpdaterData.AddInstance(itemDescriptor, ID, entityView) == 1)
                {
                    _partHealthTargetChangedSignal.Dispatch(ref itemDescriptor);
                }
            }
            else
            {
                if (_partHealthUpdaterData.RemoveInstance(itemDescriptor, ID) == 0)
                {
                    _partHealthUpdaterSignal.Dispatch(ref itemDescriptor);
                }
            }
        }
    }
}
