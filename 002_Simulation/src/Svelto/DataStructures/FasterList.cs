using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class FasterList<T> : IList<T>
	{
		public FasterList()
		{
			_buffer = new T[MIN_SIZE];
		}

		public FasterList(int initialSize)
		{
			_buffer = new T[Math.Max(initialSize, MIN_SIZE)];
		}

		public FasterList(IEnumerable<T> collection)
		{
			_buffer = new T[MIN_SIZE];
			AddRange(collection);
		}

		public int Count
		{
			get { return _count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public T this[int index]
		{
			get
			{
				if ((uint)index >= (uint)_count)
					throw new ArgumentOutOfRangeException("index");
				return _buffer[index];
			}
			set
			{
				if ((uint)index >= (uint)_count)
					throw new ArgumentOutOfRangeException("index");
				_buffer[index] = value;
			}
		}

		public void Add(T item)
		{
			if (_count == _buffer.Length)
				AllocateMore(_count + 1);

			_buffer[_count++] = item;
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
				Add(item);
		}

		public void AddRange(IEnumerable<T> items, int count)
		{
			if (_count + count > _buffer.Length)
				AllocateMore(_count + count);

			int added = 0;
			foreach (T item in items)
			{
				if (added == count)
					break;
				Add(item);
				added++;
			}
		}

		public FasterReadOnlyList<T> AsReadOnly()
		{
			return new FasterReadOnlyList<T>(this);
		}

		public void Clear()
		{
			Array.Clear(_buffer, 0, _count);
			_count = 0;
		}

		public bool Contains(T item)
		{
			return IndexOf(item) >= 0;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			Array.Copy(_buffer, 0, array, arrayIndex, _count);
		}

		public FasterListEnumerator<T> GetEnumerator()
		{
			return new FasterListEnumerator<T>(_buffer, _count);
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int IndexOf(T item)
		{
			return Array.IndexOf(_buffer, item, 0, _count);
		}

		public void Insert(int index, T item)
		{
			if ((uint)index > (uint)_count)
				throw new ArgumentOutOfRangeException("index");

			if (_count == _buffer.Length)
				AllocateMore(_count + 1);

			Array.Copy(_buffer, index, _buffer, index + 1, _count - index);
			_buffer[index] = item;
			_count++;
		}

		public bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index == -1)
				return false;

			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			if ((uint)index >= (uint)_count)
				throw new ArgumentOutOfRangeException("index");

			_count--;
			if (index < _count)
				Array.Copy(_buffer, index + 1, _buffer, index, _count - index);

			_buffer[_count] = default(T);
		}

		public bool UnorderredRemove(T item)
		{
			int index = IndexOf(item);
			if (index == -1)
				return false;

			UnorderredRemoveAt(index);
			return true;
		}

		public T UnorderredRemoveAt(int index)
		{
			if ((uint)index >= (uint)_count)
				throw new ArgumentOutOfRangeException("index");

			T item = _buffer[index];
			_count--;
			_buffer[index] = _buffer[_count];
			_buffer[_count] = default(T);

			return item;
		}

		public void Sort(IComparer<T> comparer)
		{
			Array.Sort(_buffer, 0, _count, comparer);
		}

		public T[] ToArray()
		{
			T[] array = new T[_count];
			Array.Copy(_buffer, array, _count);
			return array;
		}

		public T[] ToArrayFast()
		{
			return _buffer;
		}

		void AllocateMore(int minimumSize)
		{
			int newSize = Math.Max(_buffer.Length * 2, minimumSize);
			T[] newBuffer = new T[newSize];
			Array.Copy(_buffer, newBuffer, _count);
			_buffer = newBuffer;
		}

		const int MIN_SIZE = 4;

		T[] _buffer;
		int _count;
	}
}
