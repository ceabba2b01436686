/*
 * Holds a list entry's label, index and view in a struct and exposes it through the generic pack
 * and unpack calls. Every constructor goes through PackData. PackData ignores any type argument
 * other than ListEntryData, and UnpackData returns default for one.
 */
using System;
using UnityEngine;

internal sealed class ListEntryDataContainer2 : Robocraft.GUI.IGenericComponentDataContainer
{
	private ListEntryDataContainer2.ListEntryData data;

	public ListEntryDataContainer2(ListEntryDataContainer2.ListEntryData a)
	{
		this.PackData<ListEntryDataContainer2.ListEntryData>(a);
	}
	public ListEntryDataContainer2(Robocraft.GUI.IGenericListEntryView a, int b, string c)
	{
		ListEntryDataContainer2.ListEntryData entry = default(ListEntryDataContainer2.ListEntryData);
		entry.Index = b;
		entry.View = a;
		entry.Label = c;
		this.PackData<ListEntryDataContainer2.ListEntryData>(entry);
	}
	/// <summary>
	/// Entries built with this constructor always get index 0.
	/// </summary>
	public ListEntryDataContainer2(Robocraft.GUI.IGenericListEntryView a, string b)
	{
		ListEntryDataContainer2.ListEntryData entry = default(ListEntryDataContainer2.ListEntryData);
		entry.Index = 0;
		entry.Label = b;
		entry.View = a;
		this.PackData<ListEntryDataContainer2.ListEntryData>(entry);
	}
	public void PackData<T>(T a)
	{
		if (typeof(T) == typeof(ListEntryDataContainer2.ListEntryData))
		{
			// The type check guarantees that a is already a ListEntryData, so the conversion only
			// has to unbox the same value.
			this.data = (ListEntryDataContainer2.ListEntryData)Convert.ChangeType(a, typeof(ListEntryDataContainer2.ListEntryData));
		}
	}
	public T UnpackData<T>()
	{
		if (typeof(T) == typeof(ListEntryDataContainer2.ListEntryData))
		{
			T result = (T)((object)Convert.ChangeType(this.data, typeof(T)));
			return result;
		}
		return default(T);
	}
	internal struct ListEntryData
	{
		internal string Label;
		internal int Index;
		internal Robocraft.GUI.IGenericListEntryView View;
	}
}
