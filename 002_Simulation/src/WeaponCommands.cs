/*
 * Holds two unrelated helpers. FriendListEntryDataContainer packs a friend list entry's friend,
 * index, view and name into a struct behind the generic pack and unpack calls, and ignores any
 * other type argument. WeaponSelectCommand2 takes a weapon loadout through Inject. On Execute it
 * broadcasts a weapon-select network event carrying the loadout and its slot index.
 */
using System;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.ECS;
using UnityEngine;

internal sealed class FriendListEntryDataContainer : Robocraft.GUI.IGenericComponentDataContainer
{
	private FriendListEntryDataContainer.FriendListEntryData data;

	public FriendListEntryDataContainer(FriendListEntryDataContainer.FriendListEntryData a)
	{
		this.PackData<FriendListEntryDataContainer.FriendListEntryData>(a);
	}
	public FriendListEntryDataContainer(Robocraft.GUI.IGenericListEntryView a, int b, Friend c, string g)
	{
		FriendListEntryDataContainer.FriendListEntryData entry = default(FriendListEntryDataContainer.FriendListEntryData);
		entry.Index = b;
		entry.View = a;
		entry.FriendInfo = c;
		entry.Name = g;
		this.PackData<FriendListEntryDataContainer.FriendListEntryData>(entry);
	}
	/// <summary>
	/// Entries built with this constructor always get index 0.
	/// </summary>
	public FriendListEntryDataContainer(Robocraft.GUI.IGenericListEntryView a, Friend b, string c)
	{
		FriendListEntryDataContainer.FriendListEntryData entry = default(FriendListEntryDataContainer.FriendListEntryData);
		entry.Index = 0;
		entry.FriendInfo = b;
		entry.View = a;
		entry.Name = c;
		this.PackData<FriendListEntryDataContainer.FriendListEntryData>(entry);
	}
	public void PackData<T>(T a)
	{
		if (typeof(T) == typeof(FriendListEntryDataContainer.FriendListEntryData))
		{
			this.data = (FriendListEntryDataContainer.FriendListEntryData)Convert.ChangeType(a, typeof(FriendListEntryDataContainer.FriendListEntryData));
		}
	}
	/// <summary>
	/// Returns default for any type argument other than FriendListEntryData.
	/// </summary>
	public T UnpackData<T>()
	{
		if (typeof(T) == typeof(FriendListEntryDataContainer.FriendListEntryData))
		{
			T result = (T)((object)Convert.ChangeType(this.data, typeof(T)));
			return result;
		}
		return default(T);
	}
	internal struct FriendListEntryData
	{
		internal Friend FriendInfo;
		internal int Index;
		internal Robocraft.GUI.IGenericListEntryView View;
		internal string Name;
	}
}

internal sealed class WeaponSelectCommand2 : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
	private WeaponLoadoutData loadout;

	private NetworkEventDispatcher eventBroadcaster;

	[Svelto.IoC.Inject]
	public NetworkEventDispatcher EventBroadcaster
	{
		private get
		{
			return this.eventBroadcaster;
		}
		set
		{
			this.eventBroadcaster = value;
		}
	}

	/// <summary>
	/// The as cast leaves loadout null for any object that is not a WeaponLoadoutData, so Execute
	/// needs a successful Inject first. Returns itself so that Inject and Execute can be chained.
	/// </summary>
	public ICommand Inject(object a)
	{
		this.loadout = (a as WeaponLoadoutData);
		return this;
	}

	public void Execute()
	{
		// The loadout's slotIndex is passed as the event index, together with the whole loadout.
		this.EventBroadcaster.SendIndexed(Network.Events.NetworkEvent.BroadcastWeaponSelect, this.loadout.slotIndex, this.loadout);
	}
}
