/*
 * Wraps one ListEntryData value behind the generic pack and unpack interface used by list entries.
 * Only ListEntryData goes in or out. Any other type is ignored by PackData, and UnpackData returns
 * that type's default.
 */
using System;
using Robocraft.GUI;

internal sealed class ListEntryDataContainer : IGenericComponentDataContainer
{
	internal struct ListEntryData
	{
		internal string Text;

		internal int Index;

		internal IGenericListEntryView View;

		internal string Description;
	}

	public ListEntryDataContainer(ListEntryData data)
	{
		PackData(data);
	}

	public ListEntryDataContainer(IGenericListEntryView view, int index, string text, string description)
	{
        ListEntryData data;
		data = default(ListEntryData);
		data.Index = index;
		data.View = view;
		data.Text = text;
		data.Description = description;
		PackData(data);
	}

	/// <summary>
	/// Entries built this way get Index 0, and their Description stays null.
	/// </summary>
	public ListEntryDataContainer(IGenericListEntryView view, string text)
	{
        ListEntryData data;
		data = default(ListEntryData);
		data.Index = 0;
		data.Text = text;
		data.View = view;
		PackData(data);
	}

	public void PackData<T>(T data)
	{
		if (typeof(T) == typeof(ListEntryData))
		{
			// Convert.ChangeType returns the value unchanged here, because its type already equals
			// the target type.
			_data = (ListEntryData)Convert.ChangeType(data, typeof(ListEntryData));
		}
	}

    public T UnpackData<T>()
	{
		if (typeof(T) == typeof(ListEntryData))
		{
			T result = (T)((object)Convert.ChangeType(_data, typeof(T)));
			return result;
		}
		return default(T);
	}

	private ListEntryData _data;
}
