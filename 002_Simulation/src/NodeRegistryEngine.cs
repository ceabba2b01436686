/// <summary>
/// Keeps every EntityNode2 the ECS hands over, keyed by its ID, and once dependencies are injected
/// subscribes a callback on the scheduler that attaches each tracked node's transform to the
/// registry entry found by that node's node id.
/// </summary>
internal sealed class NodeRegistryEngine : Svelto.ECS.IEngine, Svelto.ECS.INodesEngine, IInjectionListener, Svelto.ECS.INodeEngine<Svelto.ECS.INode> {

 private ReadyGate _scheduler;

 private INodeRegistry _nodeRegistry;

 private System.Collections.Generic.Dictionary<int, EntityNode2> _nodes = new System.Collections.Generic.Dictionary<int, EntityNode2>();

 public NodeRegistryEngine() {
 }

 void IInjectionListener.OnDependenciesInjected() {
  this.Scheduler.Subscribe(new System.Action(() => {
   System.Collections.Generic.Dictionary<int, EntityNode2>.Enumerator enumerator = this._nodes.GetEnumerator();
   while (enumerator.MoveNext()) {
    EntityNode2 node = enumerator.Current.Value;
    node.NodeTransform.Attach(this.NodeRegistry.Find(node.NodeState.GetNodeId()));
   }
  }
  ));
 }

 [Svelto.IoC.Inject]
 internal ReadyGate Scheduler {
  get {
   return this._scheduler;
  }
  set {
   this._scheduler = value;
  }
 }

 [Svelto.IoC.Inject]
 internal INodeRegistry NodeRegistry {
  get {
   return this._nodeRegistry;
  }
  set {
   this._nodeRegistry = value;
  }
 }

 /// <summary>
 /// Limits the nodes this engine receives to EntityNode2.
 /// </summary>
 public System.Type[] AcceptedNodes() {
  return new System.Type[]{
   typeof(EntityNode2)};
 }

 public void Add(Svelto.ECS.INode obj) {
  if (obj is EntityNode2) {
   EntityNode2 node = obj as EntityNode2;
   // Dictionary.Add throws if a node with the same ID is already tracked; removing an unknown ID
   // does nothing.
   this._nodes.Add(node.ID, node);
  }
 }

 public void Remove(Svelto.ECS.INode obj) {
  if (obj is EntityNode2) {
   EntityNode2 node = obj as EntityNode2;
   this._nodes.Remove(node.ID);
  }
 }
}
