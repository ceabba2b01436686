/*
 * Keeps each AI agent's equipped-weapon item category in step with inventory item-removed events.
 * OnDependenciesInjected subscribes to InventoryEvents and OnFrameworkDestroyed unsubscribes. When
 * an event names an agent whose AIAgentDataComponentsNode is already in the node database, the
 * category is written straight away. Otherwise it is parked in pendingCategories, applied by Add
 * when that node arrives, and dropped by Remove.
 */
using System;
using Simulation.SinglePlayer;

internal sealed class AIWeaponCategoryEngine : Svelto.Context.IWaitForFrameworkDestruction, Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, Svelto.ECS.IQueryableNodeEngine, IInjectionListener, Svelto.ECS.INodeEngine<Svelto.ECS.INode> {
    private Svelto.ECS.IEngineNodeDB nodesDb;
    /// <summary>
    /// Keyed by agent ID; a later event for the same agent overwrites the category parked by an
    /// earlier one.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, ItemCategory> pendingCategories = new System.Collections.Generic.Dictionary<int, ItemCategory>();
    private InventoryEvents inventoryEvents;

    [Svelto.IoC.Inject]
    internal InventoryEvents ItemDescriptorSource {
        private get {
            return inventoryEvents;
        }
        set {
            inventoryEvents = value;
        }
    }

    public AIWeaponCategoryEngine() {
    }

    public Svelto.ECS.IEngineNodeDB nodesDB {
        set {
            this.nodesDb = value;
        }
    }

    public Svelto.ECS.IEngineNodeDB GetNodesDB() {
        return this.nodesDb;
    }

    public System.Type[] AcceptedNodes() {
        return new Type[] { typeof(AIAgentDataComponentsNode) };
    }

    public void Add(Svelto.ECS.INode node) {
        if (node is AIAgentDataComponentsNode) {
            AIAgentDataComponentsNode agentNode = node as AIAgentDataComponentsNode;
            if (this.pendingCategories.ContainsKey(agentNode.ID)) {
                // The pending entry is not removed here; it stays until Remove is called for this
                // node.
                agentNode.aiEquippedWeaponComponent.itemCategory = this.pendingCategories[agentNode.ID];
            }
        }
    }

    public void OnDependenciesInjected() {
        this.ItemDescriptorSource.AddItemRemovedListener(new Action<int, ItemDescriptor>(this.OnItemRemoved));
    }

    public void OnFrameworkDestroyed() {
        // A new delegate over the same instance method compares equal to the one that was added,
        // so this removal matches the earlier subscription.
        this.ItemDescriptorSource.RemoveItemRemovedListener(new Action<int, ItemDescriptor>(this.OnItemRemoved));
    }

    private void OnItemRemoved(int agentId, ItemDescriptor descriptor) {
        AIAgentDataComponentsNode agentNode;
        if (this.GetNodesDB().QueryNode<AIAgentDataComponentsNode>(agentId, out agentNode)) {
            agentNode.aiEquippedWeaponComponent.itemCategory = descriptor.itemCategory;
        } else {
            this.pendingCategories[agentId] = descriptor.itemCategory;
        }
    }

    public void Remove(Svelto.ECS.INode node) {
        if (node is AIAgentDataComponentsNode) {
            AIAgentDataComponentsNode agentNode = node as AIAgentDataComponentsNode;
            this.pendingCategories.Remove(agentNode.ID);
        }
    }
}
