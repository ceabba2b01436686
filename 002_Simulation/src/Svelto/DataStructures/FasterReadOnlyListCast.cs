using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class FasterReadOnlyListCast<T, U> : IList<U> where U : T
	{
		public static readonly FasterList<T> DefaultList = new FasterList<T>();

		public FasterReadOnlyListCast(FasterList<T> list)
		{
			_list = list;
		}

		public int Count
		{
			get { return _list.Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public U this[int index]
		{
			get { return (U)_list[index]; }
			set { throw new NotSupportedException(); }
		}

		public Enumerator GetEnumerator()
		{
			return new Enumerator(_list);
		}

		IEnumerator<U> IEnumerable<U>.GetEnumerator()
		{
			return GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public bool Contains(U item)
		{
			return _list.Contains(item);
		}

		public int IndexOf(U item)
		{
			return _list.IndexOf(item);
		}

		public void CopyTo(U[] array, int arrayIndex)
		{
			for (int i = 0; i < _list.Count; i++)
				array[arrayIndex + i] = (U)_list[i];
		}

		public void Add(U item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Remove(U item)
		{
			throw new NotSupportedException();
		}

		public void Insert(int index, U item)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public struct Enumerator : IEnumerator<U>
		{
			public Enumerator(FasterList<T> list)
			{
				_list = list;
				_index = -1;
			}

			public U Current
			{
				get { return (U)_list[_index]; }
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				if (_index < _list.Count - 1)
				{
					_index++;
					return true;
				}

				return false;
			}

			public void Reset()
			{
				_index = -1;
			}

			public void Dispose()
			{
			}

			readonly FasterList<T> _list;
			int _index;
		}

		readonly FasterList<T> _list;
	}
}
