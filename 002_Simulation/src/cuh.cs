using System.Collections.Generic;

internal sealed class cuh<TKey, TValue>
{
 public cuh(int capacity)
 {
  _capacity = capacity;
  _entries = new Dictionary<TKey, TValue>(capacity);
 }

 readonly int _capacity;
 readonly Dictionary<TKey, TValue> _entries;
}
