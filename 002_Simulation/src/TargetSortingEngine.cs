/*
 * For each owner id, keeps the set of vehicles that carry the owner's current item and cycles a
 * target through them. Chat-node activity reports move vehicles in and out of per-item buckets.
 * When the owner's item changes, its bucket becomes the member list: SortTargets orders it around
 * the owner's player object and SelectNextTarget walks it round robin. Loadout, health and cube
 * events advance the selection, and a target request repeats the current one. Selections are
 * announced through the chosen vehicle's dispatchers.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using UnityEngine;

internal sealed class TargetSortingEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>
{
    private IntObserver m_targetRequestObserver;
    private EventObserver m_cubeEventObserver;
    /// <summary>
    /// Per-owner selection state keyed by Stats.ownerId. Groups are created by Add or OnItemChanged
    /// and are never removed here.
    /// </summary>
    private Dictionary<int, TargetGroupState> m_groups = new Dictionary<int, TargetGroupState>();

    public TargetSortingEngine(IntObserver a_targetRequestObserver, EventObserver a_cubeEventObserver)
    {
        m_targetRequestObserver = a_targetRequestObserver;
        m_cubeEventObserver = a_cubeEventObserver;
        // Observer actions are wired at construction. The inventory listeners wait for
        // OnDependenciesInjected, because ItemEventSource is injected.
        m_targetRequestObserver.AddAction(new ObserverAction<int>(OnTargetRequested));
        m_cubeEventObserver.AddAction(new ObserverAction<CubeTypeMessage>(OnCubeMessage));
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Added and removed inventory events both go through OnItemChanged. Either one makes the
        // reported item the owner's current item and rebuilds the order.
        ItemEventSource.AddItemAddedListener(new Action<int, ItemDescriptor>(OnItemChanged));
        ItemEventSource.AddItemRemovedListener(new Action<int, ItemDescriptor>(OnItemChanged));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        ItemEventSource.RemoveItemAddedListener(new Action<int, ItemDescriptor>(OnItemChanged));
        ItemEventSource.RemoveItemRemovedListener(new Action<int, ItemDescriptor>(OnItemChanged));
        m_targetRequestObserver.RemoveAction(new ObserverAction<int>(OnTargetRequested));
        m_cubeEventObserver.RemoveAction(new ObserverAction<CubeTypeMessage>(OnCubeMessage));
    }

    [Inject]
    internal TargetRegistry TargetLookup { private get; set; }

    [Inject]
    internal InventoryEvents ItemEventSource { get; set; }

    public IEngineNodeDB nodesDB { private get; set; }

    public Type[] AcceptedNodes()
    {
        // Vehicle nodes hold the targeting data; chat nodes only supply the activity
        // notifications.
        return new Type[] { typeof(VehicleNode6), typeof(ChatNode) };
    }

    public void Add(INode obj)
    {
        if (obj is VehicleNode6)
        {
            VehicleNode6 node = obj as VehicleNode6;
            TargetGroupState group;
            int ownerId = node.Stats.ownerId;
            if (!m_groups.TryGetValue(ownerId, out group))
            {
                group = new TargetGroupState();
                m_groups[ownerId] = group;
            }
            // This only makes sure an item bucket exists. The vehicle itself joins the bucket
            // later, when OnActiveChanged reports it active.
            ItemDescriptor item = RegisterItem(node, group);
            // If the vehicle's item is the owner's current item, the order is rebuilt at once.
            if (group.GetCurrentItem() != null && group.GetCurrentItem().Equals(item))
            {
                OnItemChanged(ownerId, group.GetCurrentItem());
            }
            node.Loadout.GetLoadoutChangedDispatcher().subscribers += OnLoadoutChanged;
            node.Firing.GetHealthChangedDispatcher().subscribers += OnHealthChanged;
        }
        else if (obj is ChatNode)
        {
            ChatNode chatNode = obj as ChatNode;
            chatNode.akoq.OnSetChanged().NotifyOnDataChange(OnActiveChanged);
        }
    }

    private static ItemDescriptor RegisterItem(VehicleNode6 a_node, TargetGroupState a_group)
    {
        ItemDescriptor item = a_node.Aim.itemDescriptor;
        Dictionary<int, VehicleNode6> members;
        if (!a_group.membersByItem.TryGetValue(item, out members))
        {
            a_group.membersByItem[item] = new Dictionary<int, VehicleNode6>();
        }
        return item;
    }

    private static void RemoveMember(FasterList<VehicleNode6> a_list, int a_id)
    {
        // Walks backwards so that RemoveAt never skips the element shifted into the freed slot.
        // Every entry with the id is removed.
        for (int i = a_list.Count - 1; i >= 0; i--)
        {
            if (a_list[i].ID == a_id)
            {
                a_list.RemoveAt(i);
            }
        }
    }

    public void Remove(INode obj)
    {
        if (obj is VehicleNode6)
        {
            VehicleNode6 node = obj as VehicleNode6;
            int ownerId = node.Stats.ownerId;
            if (m_groups.ContainsKey(ownerId))
            {
                TargetGroupState group = m_groups[ownerId];
                ItemDescriptor item = node.Aim.itemDescriptor;
                if (group.membersByItem.ContainsKey(item))
                {
                    // A bucket emptied by this removal is dropped, so membersByItem keeps only
                    // items that have members.
                    group.membersByItem[item].Remove(node.ID);
                    if (group.membersByItem[item].Count == 0)
                    {
                        group.membersByItem.Remove(item);
                    }
                }
                // The two lists are trimmed in place without re-sorting, so the remaining order is
                // kept.
                RemoveMember(group.members, node.ID);
                RemoveMember(group.orderedMembers, node.ID);
                // Losing the current target advances to the next ordered member.
                if (group.GetCurrentTarget() != null && group.GetCurrentTarget().ID == node.ID)
                {
                    group.SetCurrentTarget(null);
                    SelectNextTarget(group);
                }
            }
            node.Loadout.GetLoadoutChangedDispatcher().subscribers -= OnLoadoutChanged;
            node.Firing.GetHealthChangedDispatcher().subscribers -= OnHealthChanged;
        }
        else if (obj is ChatNode)
        {
            ChatNode chatNode = obj as ChatNode;
            chatNode.akoq.OnSetChanged().StopNotifyOnDataChange(OnActiveChanged);
        }
    }

    private void OnLoadoutChanged(LoadoutState a_loadout, int a_id)
    {
        VehicleNode6 node;
        if (nodesDB.QueryNode<VehicleNode6>(a_id, out node))
        {
            int ownerId = node.Stats.ownerId;
            TargetGroupState group;
            if (m_groups.TryGetValue(ownerId, out group))
            {
                // After advancing, the new target is also told through its firing dispatcher that
                // it was selected.
                SelectNextTarget(group);
                if (group.GetCurrentTarget() != null)
                {
                    int targetId = group.GetCurrentTarget().ID;
                    group.GetCurrentTarget().Firing.GetTargetSelectedDispatcher().Dispatch(ref targetId);
                }
            }
        }
    }

    private void OnHealthChanged(IHealthSource a_source, int a_id)
    {
        VehicleNode6 node;
        if (nodesDB.QueryNode<VehicleNode6>(a_id, out node))
        {
            int ownerId = node.Stats.ownerId;
            TargetGroupState group;
            if (m_groups.TryGetValue(ownerId, out group))
            {
                SelectNextTarget(group);
            }
        }
    }

    private void OnActiveChanged(int a_id, bool a_isActive)
    {
        VehicleNode6 node;
        if (nodesDB.QueryNode<VehicleNode6>(a_id, out node))
        {
            int ownerId = node.Stats.ownerId;
            ItemDescriptor item = node.Aim.itemDescriptor;
            // The owner's group must already exist; the indexer does not create one.
            TargetGroupState group = m_groups[ownerId];
            if (a_isActive)
            {
                RegisterItem(node, group);
                // Dictionary.Add throws on an id that is already present, so each active report
                // needs an inactive one before it repeats.
                group.membersByItem[item].Add(a_id, node);
                if (item.Equals(group.GetCurrentItem()))
                {
                    OnItemChanged(ownerId, item);
                }
            }
            else
            {
                // An inactive vehicle leaves only its bucket here. members and orderedMembers
                // change only when the current item is rebuilt.
                group.membersByItem[item].Remove(a_id);
                if (item.Equals(group.GetCurrentItem()))
                {
                    OnItemChanged(ownerId, item);
                }
            }
        }
    }

    /// <summary>
    /// A known owner gets a fresh member list from the bucket, a new spatial order and a next
    /// target. An unknown owner only gets a new group that remembers the item.
    /// </summary>
    private void OnItemChanged(int a_ownerId, ItemDescriptor a_item)
    {
        TargetGroupState group;
        if (m_groups.TryGetValue(a_ownerId, out group))
        {
            group.SetCurrentItem(a_item);
            group.members.Clear();
            if (group.membersByItem.ContainsKey(a_item))
            {
                foreach (KeyValuePair<int, VehicleNode6> entry in group.membersByItem[a_item])
                {
                    group.members.Add(entry.Value);
                }
            }
            SortTargets(group, a_ownerId);
            SelectNextTarget(group);
        }
        else
        {
            group = new TargetGroupState();
            group.SetCurrentItem(a_item);
            m_groups.Add(a_ownerId, group);
        }
    }

    /// <summary>
    /// Repeats the current target without advancing. Nothing happens without a group or a target.
    /// </summary>
    private void OnTargetRequested(ref int a_ownerId)
    {
        TargetGroupState group;
        if (m_groups.TryGetValue(a_ownerId, out group) && group.GetCurrentTarget() != null)
        {
            int targetId = group.GetCurrentTarget().ID;
            group.GetCurrentTarget().Firing.GetTargetSelectedDispatcher().Dispatch(ref targetId);
        }
    }

    /// <summary>
    /// Round robin over orderedMembers: with [A, B, C] and cursor 0, calls pick A, B, C, then
    /// cursor 3 wraps to 0 and A comes again. An empty list leaves the current target unchanged.
    /// </summary>
    private void SelectNextTarget(TargetGroupState a_group)
    {
        FasterList<VehicleNode6> ordered = a_group.orderedMembers;
        if (a_group.cursor >= ordered.Count)
        {
            a_group.cursor = 0;
        }
        if (ordered.Count != 0)
        {
            a_group.SetCurrentTarget(ordered[a_group.cursor++]);
        }
        if (a_group.GetCurrentTarget() != null)
        {
            int targetId = a_group.GetCurrentTarget().ID;
            // Every call dispatches the chosen id to that target's active-target dispatcher, even
            // when the target did not change.
            a_group.GetCurrentTarget().Physics.GetActiveTargetDispatcher().Dispatch(ref targetId);
        }
    }

    private void SortTargets(TargetGroupState a_group, int a_ownerId)
    {
        // Without a registered player object the previous order stays as it was.
        if (!TargetLookup.Contains(TargetType.Player, a_ownerId))
        {
            return;
        }

        GameObject player = TargetLookup.GetObject(TargetType.Player, a_ownerId);
        Vector3 sum = Vector3.zero;
        int count = a_group.members.Count;
        for (int i = 0; i < count; i++)
        {
            sum += a_group.members[i].Movement.GetPosition();
        }
        // With no members the centre stays zero, which avoids dividing by a count of 0.
        Vector3 center = Vector3.zero;
        if (count > 0)
        {
            center = sum / count;
        }

        // Clears the current target, so callers must select again afterwards, as OnItemChanged
        // does.
        a_group.SetCurrentTarget(null);
        a_group.rightMembers.Clear();
        a_group.leftMembers.Clear();
        a_group.orderedMembers.Clear();

        Vector3 right = player.transform.right;
        Vector3 forward = player.transform.forward;
        for (int i = 0; i < count; i++)
        {
            Vector3 offset = a_group.members[i].Movement.GetPosition() - center;
            float side = Vector3.Dot(offset, right);
            float depth = Vector3.Dot(offset, forward);
            // Side is the offset from the centroid along the player's right axis. Members exactly
            // on that line go right when ahead of the centroid and left otherwise.
            if (side > 0f)
            {
                a_group.rightMembers.Add(a_group.members[i]);
            }
            else if (side < 0f)
            {
                a_group.leftMembers.Add(a_group.members[i]);
            }
            else if (depth > 0f)
            {
                a_group.rightMembers.Add(a_group.members[i]);
            }
            else
            {
                a_group.leftMembers.Add(a_group.members[i]);
            }
        }

        int leftCount = a_group.leftMembers.Count;
        int rightCount = a_group.rightMembers.Count;
        // Moves members from the end of the larger side until the sides differ by at most one. For
        // left [L0, L1, L2, L3] and right [R0], only L3 moves, giving sizes 3 and 2.
        if (Mathf.Abs(leftCount - rightCount) > 1)
        {
            FasterList<VehicleNode6> smaller = leftCount < rightCount ? a_group.leftMembers : a_group.rightMembers;
            FasterList<VehicleNode6> larger = leftCount > rightCount ? a_group.leftMembers : a_group.rightMembers;
            while (larger.Count > smaller.Count + 1)
            {
                int last = larger.Count - 1;
                smaller.Add(larger[last]);
                larger.UnorderredRemoveAt(last);
            }
        }

        leftCount = a_group.leftMembers.Count;
        rightCount = a_group.rightMembers.Count;
        // Interleaves left then right in pairs and appends the larger side's leftovers. The
        // example above yields L0, R0, L1, L3, L2.
        int pairs = leftCount < rightCount ? leftCount : rightCount;
        for (int i = 0; i < pairs; i++)
        {
            a_group.orderedMembers.Add(a_group.leftMembers[i]);
            a_group.orderedMembers.Add(a_group.rightMembers[i]);
        }
        FasterList<VehicleNode6> remaining = leftCount > rightCount ? a_group.leftMembers : a_group.rightMembers;
        for (int i = pairs; i < remaining.Count; i++)
        {
            a_group.orderedMembers.Add(remaining[i]);
        }
    }

    /// <summary>
    /// Any cube message for a known vehicle advances its owner's target.
    /// </summary>
    private void OnCubeMessage(ref CubeTypeMessage a_message)
    {
        VehicleNode6 node;
        if (nodesDB.QueryNode<VehicleNode6>(a_message.nodeId, out node))
        {
            int ownerId = node.Stats.ownerId;
            TargetGroupState group;
            if (m_groups.TryGetValue(ownerId, out group))
            {
                SelectNextTarget(group);
            }
        }
    }

    /// <summary>
    /// cursor indexes orderedMembers, and members holds the current item's vehicles. The left and
    /// right lists are scratch space for SortTargets.
    /// </summary>
    private sealed class TargetGroupState
    {
        public int cursor;
        private ItemDescriptor currentItem;
        private VehicleNode6 currentTarget;
        public FasterList<VehicleNode6> members = new FasterList<VehicleNode6>();
        public Dictionary<ItemDescriptor, Dictionary<int, VehicleNode6>> membersByItem = new Dictionary<ItemDescriptor, Dictionary<int, VehicleNode6>>();
        public FasterList<VehicleNode6> leftMembers = new FasterList<VehicleNode6>();
        public FasterList<VehicleNode6> rightMembers = new FasterList<VehicleNode6>();
        public FasterList<VehicleNode6> orderedMembers = new FasterList<VehicleNode6>();

        public TargetGroupState()
        {
        }

        public VehicleNode6 GetCurrentTarget()
        {
            return currentTarget;
        }

        public void SetCurrentTarget(VehicleNode6 a_target)
        {
            currentTarget = a_target;
        }

        public ItemDescriptor GetCurrentItem()
        {
            return currentItem;
        }

        public void SetCurrentItem(ItemDescriptor a_item)
        {
            currentItem = a_item;
        }
    }
}
