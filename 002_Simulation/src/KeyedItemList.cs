/*
 * Keeps cube cells both in insertion order and keyed by their Offset. Every change updates the two
 * collections together, so they hold the same cells and each offset appears at most once.
 */
using Svelto.DataStructures;

internal sealed class KeyedItemList
{
	public KeyedItemList()
	{
		this.items = new global::Svelto.DataStructures.FasterList<CubeCellState>();
		this.itemsByPosition = new global::System.Collections.Generic.Dictionary<global::Byte3, CubeCellState>();
	}

	public int GetCount()
	{
		return this.items.Count;
	}

	public FasterReadOnlyList<CubeCellState> AsReadOnly()
	{
		return this.items.AsReadOnly();
	}

	public CubeCellState this[int i]
	{
		get
		{
			return this.items[i];
		}
	}

	/// <summary>
	/// Throws KeyNotFoundException when no cell has that offset. Use ContainsKey first if a miss is
	/// possible.
	/// </summary>
	public CubeCellState this[Byte3 pos]
	{
		get
		{
			return this.itemsByPosition[pos];
		}
	}

	/// <summary>
	/// A cell whose Offset is already present is rejected with false, and neither collection
	/// changes.
	/// </summary>
	public bool TryAdd(CubeCellState cell)
	{
		if (this.itemsByPosition.ContainsKey(cell.Offset))
		{
			return false;
		}
		this.items.Add(cell);
		this.itemsByPosition.Add(cell.Offset, cell);
		return true;
	}

	public void Remove(CubeCellState cell)
	{
		this.items.Remove(cell);
		this.itemsByPosition.Remove(cell.Offset);
	}

	public void RemoveAt(int index)
	{
		// The dictionary entry is removed first because items[index] must still be in the list to
		// read its Offset.
		this.itemsByPosition.Remove(this.items[index].Offset);
		this.items.RemoveAt(index);
	}

	public bool ContainsKey(Byte3 pos)
	{
		return this.itemsByPosition.ContainsKey(pos);
	}

	private FasterList<CubeCellState> items;

	private global::System.Collections.Generic.Dictionary<Byte3, CubeCellState> itemsByPosition;
}
