using System.Collections.Generic;

internal sealed class cuh<TKey, TValue>
{
 public cuh(int capacity)
 {
  _capacity = capacity;
  _entries = new Dictionary<TKey, TValue>(capacity);
 }

 public bool ContainsKey(TKey key)
 {
  return _entries.ContainsKey(key);
 }

 public TValue this[TKey key]
 {
  get { return _entries[key]; }
 }

 readonly int _capacity;
 readonly Dictionary<TKey, TValue> _entries;
}
