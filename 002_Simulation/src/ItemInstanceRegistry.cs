/// <summary>
/// Counts live instances per item descriptor, keeping each instance's node by id, and reports the
/// count after every add or remove.
/// </summary>
internal sealed class ItemInstanceRegistry {

 private System.Collections.Generic.Dictionary<ItemDescriptor, System.Collections.Generic.Dictionary<int, ChatNode>> _instances = new System.Collections.Generic.Dictionary<ItemDescriptor, System.Collections.Generic.Dictionary<int, ChatNode>>();

 public ItemInstanceRegistry() {
 }

 /// <summary>
 /// A duplicate id is ignored and keeps the first node; adding ids 1, 2, then 2 again returns 1, 2,
 /// 2.
 /// </summary>
 public int AddInstance(ItemDescriptor descriptor, int instanceId, ChatNode node) {
  if (this._instances.ContainsKey(descriptor)) {
   if (!this._instances[descriptor].ContainsKey(instanceId)) {
    this._instances[descriptor].Add(instanceId, node);
   }
  } else {
   System.Collections.Generic.Dictionary<int, ChatNode> nodes = new System.Collections.Generic.Dictionary<int, ChatNode>();
   nodes.Add(instanceId, node);
   this._instances.Add(descriptor, nodes);
  }
  return this._instances[descriptor].Count;
 }

 /// <summary>
 /// Returns 0 for an unknown descriptor; emptied inner tables stay in place.
 /// </summary>
 public int RemoveInstance(ItemDescriptor descriptor, int instanceId) {
  System.Collections.Generic.Dictionary<int, ChatNode> nodes;
  if (this._instances.TryGetValue(descriptor, out nodes)) {
   nodes.Remove(instanceId);
   return nodes.Count;
  }
  return 0;
 }
}
