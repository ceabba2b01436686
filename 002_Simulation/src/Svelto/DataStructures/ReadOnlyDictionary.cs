using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public struct ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
		{
			_dictionary = dictionary;
		}

		public bool isInitialized
		{
			get { return _dictionary != null; }
		}

		public TValue this[TKey key]
		{
			get { return _dictionary[key]; }
			set { throw new NotSupportedException(); }
		}

		public int Count
		{
			get { return _dictionary.Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public KeyCollection Keys
		{
			get { return new KeyCollection(_dictionary.Keys); }
		}

		public ValueCollection Values
		{
			get { return new ValueCollection(_dictionary.Values); }
		}

		ICollection<TKey> IDictionary<TKey, TValue>.Keys
		{
			get { return Keys; }
		}

		ICollection<TValue> IDictionary<TKey, TValue>.Values
		{
			get { return Values; }
		}

		public bool ContainsKey(TKey key)
		{
			return _dictionary.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return _dictionary.TryGetValue(key, out value);
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			return _dictionary.Contains(item);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			_dictionary.CopyTo(array, arrayIndex);
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return _dictionary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _dictionary.GetEnumerator();
		}

		void IDictionary<TKey, TValue>.Add(TKey key, TValue value)
		{
			throw new NotSupportedException();
		}

		bool IDictionary<TKey, TValue>.Remove(TKey key)
		{
			throw new NotSupportedException();
		}

		void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
		{
			throw new NotSupportedException();
		}

		void ICollection<KeyValuePair<TKey, TValue>>.Clear()
		{
			throw new NotSupportedException();
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
		{
			throw new NotSupportedException();
		}

		public sealed class KeyCollection : ReadOnlyCollection<TKey>
		{
			internal KeyCollection(ICollection<TKey> keys) : base(keys)
			{
			}
		}

		public sealed class ValueCollection : ReadOnlyCollection<TValue>
		{
			internal ValueCollection(ICollection<TValue> values) : base(values)
			{
			}
		}

		public abstract class ReadOnlyCollection<T> : ICollection<T>
		{
			protected ReadOnlyCollection(ICollection<T> items)
			{
				_items = items;
			}

			public int Count
			{
				get { return _items.Count; }
			}

			public bool IsReadOnly
			{
				get { return true; }
			}

			public bool Contains(T item)
			{
				return _items.Contains(item);
			}

			public void CopyTo(T[] array, int arrayIndex)
			{
				_items.CopyTo(array, arrayIndex);
			}

			public IEnumerator<T> GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			void ICollection<T>.Add(T item)
			{
				throw new NotSupportedException();
			}

			void ICollection<T>.Clear()
			{
				throw new NotSupportedException();
			}

			bool ICollection<T>.Remove(T item)
			{
				throw new NotSupportedException();
			}

			readonly ICollection<T> _items;
		}

		readonly IDictionary<TKey, TValue> _dictionary;
	}
}
