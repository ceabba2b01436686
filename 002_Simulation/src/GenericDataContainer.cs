/*
 * Holds one ListEntryData, an entry view plus an integer index, behind a generic pack/unpack
 * interface; the constructors fill it, using index 0 when no control id is given.
 */
using System;
using Robocraft.GUI;

internal sealed class GenericDataContainer : IGenericComponentDataContainer
{
	private ListEntryData entryData;
	
	public GenericDataContainer(ListEntryData data)
	{
		PackData<ListEntryData>(data);
	}
	
	public GenericDataContainer(IGenericListEntryView entryView, int controlID)
	{
		ListEntryData data = default(ListEntryData);
		data.Index = controlID;
		data.View = entryView;
		PackData<ListEntryData>(data);
	}
	
	public GenericDataContainer(IGenericListEntryView entryView)
	{
		ListEntryData data = default(ListEntryData);
		data.Index = 0;
		data.View = entryView;
		PackData<ListEntryData>(data);
	}

	/// <summary>
	/// Only ListEntryData is kept: packing any other type does nothing, and unpacking any other
	/// type returns default(T).
	/// </summary>
	public void PackData<T>(T data)
	{
		if (typeof(T) == typeof(ListEntryData))
		{
			entryData = (ListEntryData)Convert.ChangeType(data, typeof(ListEntryData));
		}
	}
	
	public T UnpackData<T>()
	{
		if (typeof(T) == typeof(ListEntryData))
		{
			var result = (T)Convert.ChangeType(entryData, typeof(T));
			return result;
		}
		return default(T);
	}
	
	internal struct ListEntryData
	{
		internal int Index;
		internal IGenericListEntryView View;
	}
}
