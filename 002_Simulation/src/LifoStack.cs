/*
 * A last-in, first-out stack of T0 backed by an array whose top is at index size - 1. Push doubles
 * the array when it is full, and Pop clears the slot it vacates. Every change to contents or
 * storage bumps a version counter, which the struct enumerator checks so that changing the stack
 * during enumeration throws. Enumeration, ToArray and both CopyTo methods give items from top to
 * bottom, the reverse of push order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics.Contracts;

internal sealed class LifoStack<T0> : IEnumerable<T0>, ICollection
{
	public LifoStack()
	{
		// Starts with the shared empty array, so the first Push allocates four slots.
		this.items = EmptyArray<T0>.aizm;
		this.size = 0;
		this.version = 0;
	}

	public LifoStack(int capacity)
	{
		if (capacity < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		this.items = new T0[capacity];
		this.size = 0;
		this.version = 0;
	}

	public LifoStack(IEnumerable<T0> source)
	{
		if (source == null)
		{
			throw new ArgumentNullException();
		}
		// A source that is an ICollection is copied in one step in its own order, so its last
		// element becomes the top. Any other sequence is pushed item by item, which also leaves
		// its last element on top.
		ICollection<T0> collection = source as ICollection<T0>;
		if (collection != null)
		{
			int count = collection.Count;
			this.items = new T0[count];
			collection.CopyTo(this.items, 0);
			this.size = count;
			return;
		}
		this.size = 0;
		this.items = new T0[4];
		using (IEnumerator<T0> enumerator = source.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				this.Push(enumerator.Current);
			}
		}
	}

	public int Count
	{
		get
		{
			return this.size;
		}
	}

	bool ICollection.IsSynchronized
	{
		get
		{
			return false;
		}
	}

	object ICollection.SyncRoot
	{
		get
		{
			if (this.m_syncRoot == null)
			{
				// Creates the lock object lazily. If two threads race here, CompareExchange makes
				// sure both get the same instance.
				Interlocked.CompareExchange(ref this.m_syncRoot, new object(), null);
			}
			return this.m_syncRoot;
		}
	}

	public void Clear()
	{
		// Only the used slots are cleared, so the stack releases its references to removed items.
		Array.Clear(this.items, 0, this.size);
		this.size = 0;
		this.version++;
	}

	public bool Contains(T0 item)
	{
		int num = this.size;
		EqualityComparer<T0> @default = EqualityComparer<T0>.Default;
		// Searches from top to bottom. A null on either side is handled before the comparer is
		// called, so the comparer never receives null.
		while (num-- > 0)
		{
			if (item == null)
			{
				if (this.items[num] == null)
				{
					return true;
				}
			}
			else if (this.items[num] != null && @default.Equals(this.items[num], item))
			{
				return true;
			}
		}
		return false;
	}

	public void CopyTo(T0[] array, int arrayIndex)
	{
		if (array == null)
		{
			throw new ArgumentNullException(ObfuscatedStrings.GetString(1517060518));
		}
		if (arrayIndex < 0 || arrayIndex > array.Length)
		{
			throw new ArgumentOutOfRangeException(ObfuscatedStrings.GetString(1517060505), ObfuscatedStrings.GetString(1517060492));
		}
		if (array.Length - arrayIndex < this.size)
		{
			throw new ArgumentException(ObfuscatedStrings.GetString(1517060446));
		}
		// Copies bottom-first, then reverses the copied range so array[arrayIndex] gets the top.
		// For example, pushing 1, 2, 3 yields 3, 2, 1.
		Array.Copy(this.items, 0, array, arrayIndex, this.size);
		Array.Reverse(array, arrayIndex, this.size);
	}

	void ICollection.CopyTo(Array array, int index)
	{
		if (array == null)
		{
			throw new ArgumentNullException();
		}
		if (array.Rank != 1)
		{
			throw new ArgumentException();
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new ArgumentException();
		}
		if (index < 0 || index > array.Length)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (array.Length - index < this.size)
		{
			throw new ArgumentException();
		}
		try
		{
			Array.Copy(this.items, 0, array, index, this.size);
			Array.Reverse(array, index, this.size);
		}
		catch (ArrayTypeMismatchException)
		{
			// A target array whose element type cannot hold T0 is reported as ArgumentException.
			throw new ArgumentException();
		}
	}

	public LifoStack<T0>.Enumerator2 GetEnumerator()
	{
		return new LifoStack<T0>.Enumerator2(this);
	}

	IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
	{
		return new LifoStack<T0>.Enumerator2(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new LifoStack<T0>.Enumerator2(this);
	}

	public void TrimExcess()
	{
		// Shrinks only when less than 90% of the array is in use. Example: with 10 slots the
		// threshold is 9, so 8 items shrink the array to 8 slots, while 9 items leave it
		// unchanged.
		int num = (int)((double)this.items.Length * 0.9);
		if (this.size < num)
		{
			T0[] array = new T0[this.size];
			Array.Copy(this.items, 0, array, 0, this.size);
			this.items = array;
			this.version++;
		}
	}

	public T0 Peek()
	{
		if (this.size == 0)
		{
			throw new InvalidOperationException();
		}
		return this.items[this.size - 1];
	}

	public T0 Pop()
	{
		if (this.size == 0)
		{
			throw new InvalidOperationException();
		}
		// The version is bumped before the item is removed, so any running enumerator is
		// invalidated.
		this.version++;
		this.size--;
		T0 result = this.items[this.size];
		// Clears the vacated slot so the stack no longer references the popped item.
		this.items[this.size] = default(T0);
		return result;
	}

	public void Push(T0 item)
	{
		if (this.size == this.items.Length)
		{
			int num;
			if (this.items.Length != 0)
			{
				// Example: a full 4-slot array grows to 8, then to 16. A zero-length array, from
				// the empty or zero-capacity constructor, grows to 4.
				num = 2 * this.items.Length;
			}
			else
			{
				num = 4;
			}
			T0[] array = new T0[num];
			Array.Copy(this.items, 0, array, 0, this.size);
			this.items = array;
		}
		this.items[this.size++] = item;
		this.version++;
	}

	public T0[] ToArray()
	{
		T0[] array = new T0[this.size];
		for (int i = 0; i < this.size; i++)
		{
			// Reads from the top down, so element 0 is the item Peek would return.
			array[i] = this.items[this.size - i - 1];
		}
		return array;
	}

	private T0[] items;

	private int size;

	private int version;

	private object m_syncRoot;

	/// <summary>
	/// Walks the stack from top to bottom. remaining is -2 before the first MoveNext and -1 after
	/// the end or after Dispose; otherwise it is the index of the current item.
	/// </summary>
	public struct Enumerator2 : IEnumerator<T0>, IDisposable, IEnumerator
	{
		internal Enumerator2(LifoStack<T0> stack)
		{
			this.m_stack = stack;
			this.version = this.m_stack.version;
			this.remaining = -2;
			this.current = default(T0);
		}

		public void Dispose()
		{
			this.remaining = -1;
		}

		public bool MoveNext()
		{
			// A Push, Pop, Clear or shrinking TrimExcess since the enumerator was created makes
			// the versions differ.
			if (this.version != this.m_stack.version)
			{
				throw new InvalidOperationException(ObfuscatedStrings.GetString(1517060542));
			}
			if (this.remaining == -2)
			{
				this.remaining = this.m_stack.size - 1;
				bool flag = this.remaining >= 0;
				if (flag)
				{
					this.current = this.m_stack.items[this.remaining];
				}
				return flag;
			}
			if (this.remaining == -1)
			{
				return false;
			}
			this.remaining--;
			bool flag2 = this.remaining >= 0;
			if (flag2)
			{
				this.current = this.m_stack.items[this.remaining];
				return flag2;
			}
			// Past the bottom, remaining stays at -1, so later calls return false and Current
			// throws.
			this.current = default(T0);
			return flag2;
		}

		public T0 Current
		{
			get
			{
				if (this.remaining == -2)
				{
					throw new InvalidOperationException();
				}
				if (this.remaining == -1)
				{
					throw new InvalidOperationException();
				}
				return this.current;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				if (this.remaining == -2)
				{
					throw new InvalidOperationException();
				}
				if (this.remaining == -1)
				{
					throw new InvalidOperationException();
				}
				return this.current;
			}
		}

		/// <summary>
		/// Returns to the not-started state, but only if the stack has not changed.
		/// </summary>
		void IEnumerator.Reset()
		{
			if (this.version != this.m_stack.version)
			{
				throw new InvalidOperationException();
			}
			this.remaining = -2;
			this.current = default(T0);
		}

		private LifoStack<T0> m_stack;

		private int remaining;

		private int version;

		private T0 current;
	}
}
