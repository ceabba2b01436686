/// <summary>
/// Fixed-size circular history of items that carry a timestamp. The constructor fills every slot
/// with a new T0, so Get and GetInRange never see unset slots. Add overwrites the slot at the write
/// index, records it as the last-written index, and wraps the write index to 0 at capacity. Count
/// rises to capacity and then stays there. GetInRange scans slots in storage order, not age order,
/// and returns those with startTime &lt;= Timestamp &lt; endTime.
/// </summary>
internal sealed class ObjectRingBuffer<T0> where T0 : IRangedItem, new()
{
	public ObjectRingBuffer(int histories)
	{
		this.entries = new System.Collections.Generic.List<T0>(histories);
		for (int i = 0; i < histories; i++)
		{
			this.entries.Add(new T0());
		}
	}

	public void FillWith(T0 historyEntry)
	{
		// Adds the same item once per slot, so afterwards every slot holds it and Count equals
		// capacity.
		for (int i = 0; i < this.entries.Count; i++)
		{
			this.Add(historyEntry);
		}
	}

	public void Add(T0 historyEntry)
	{
		this.currentIndex = this.entryIndex;
		this.entries[this.entryIndex] = historyEntry;
		this.entryIndex++;
		// Example with capacity 3: adds go to slots 0, 1, 2, 0. After the fourth add, LastIndex is
		// 0, WriteIndex is 1 and Count is 3.
		if (this.entryIndex >= this.entries.Count)
		{
			this.entryIndex = 0;
		}
		if (this.currentHistoryTotal < this.entries.Count)
		{
			this.currentHistoryTotal++;
		}
	}

	public T0 Get(int index)
	{
		if (index < this.entries.Count)
		{
			return this.entries[index];
		}
		return (T0)((object)null);
	}

	public int Capacity()
	{
		return this.entries.Count;
	}

	public int Count()
	{
		return this.currentHistoryTotal;
	}

	public int LastIndex()
	{
		return this.currentIndex;
	}

	public int WriteIndex()
	{
		return this.entryIndex;
	}

	public T0[] GetInRange(float startTime, float endTime)
	{
		System.Collections.Generic.List<T0> list = new System.Collections.Generic.List<T0>();
		for (int i = 0; i < this.entries.Count; i++)
		{
			T0 t = this.entries[i];
			if (t.Timestamp >= startTime && t.Timestamp < endTime)
			{
				list.Add(t);
			}
		}
		return list.ToArray();
	}

	private System.Collections.Generic.List<T0> entries;

	private int entryIndex;

	private int currentHistoryTotal;

	private int currentIndex = -1;
}
