/*
 * Plays a weapon-switch sound each time the injected inventory events report an added item. Once
 * dependencies are injected it subscribes onItemAdded, and on framework destruction it
 * unsubscribes it again. onItemAdded maps the item's category to a game audio event through
 * getSwitchEvent and posts that event's name to the Fabric event manager as a play action.
 */
using System;

using Svelto.Observer;

internal sealed class AudioSwitchHandler : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.ItemDescriptors.AddItemAddedListener(new System.Action<int, ItemDescriptor>(this.onItemAdded));
	}

	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		// The delegate built here compares equal to the one added at injection, because delegate
		// equality depends on method and target, not on the delegate instance.
		this.ItemDescriptors.RemoveItemAddedListener(new System.Action<int, ItemDescriptor>(this.onItemAdded));
	}

	[Svelto.IoC.Inject]
	internal InventoryEvents ItemDescriptors { private get; set; }

	/// <summary>
	/// The first argument is ignored; only the descriptor's category decides which sound plays.
	/// </summary>
	private void onItemAdded(int a, ItemDescriptor b)
	{
		AudioFabricGameEvents gameEvent = this.getSwitchEvent(b);
		Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(gameEvent), Fabric.EventAction.PlaySound); 
	}

	private AudioFabricGameEvents getSwitchEvent(ItemDescriptor a)
	{
		switch (a.itemCategory)
		{
		case ItemCategory.LaserCannon:
			return AudioFabricGameEvents.WeaponSwitch_Laser;
		case ItemCategory.NanoBeam:
			return AudioFabricGameEvents.WeaponSwitch_Nano;
		case ItemCategory.PlasmaCannon:
			return AudioFabricGameEvents.WeaponSwitch_Plasma;
		case ItemCategory.RailGun:
			return AudioFabricGameEvents.WeaponSwitch_Rail;
		case ItemCategory.TeslaRam:
			return AudioFabricGameEvents.WeaponSwitch_Tesla;
		case ItemCategory.Aeroflak:
			return AudioFabricGameEvents.WeaponSwitch_AeroFlak;
		case ItemCategory.RocketLauncher:
			return AudioFabricGameEvents.WeaponSwitch_RocketLauncher;
		case ItemCategory.Seeker:
			return AudioFabricGameEvents.WeaponSwitch_Seeker;
		case ItemCategory.Ion:
			return AudioFabricGameEvents.WeaponSwitch_IonDistorter;
		case ItemCategory.Chaingun:
			return AudioFabricGameEvents.WeaponSwitch_ChainGun;
		// Any category not listed above, including non-weapon items, falls back to the laser
		// switch sound, so every added item plays some sound.
		default:
			return AudioFabricGameEvents.WeaponSwitch_Laser;
		}
	}
}
