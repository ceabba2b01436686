using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class GarageSessionService
{
	private readonly Dictionary<int, ItemSlotData> _slots = new Dictionary<int, ItemSlotData>();

	[Inject]
	internal GarageSlotsLogic slotsLogic { private get; set; }

	[Inject]
	internal OrderedSelection slotOrder { private get; set; }

	[Inject]
	internal ProfileStore profile { private get; set; }

	public void RegisterController(GarageController controller)
	{
		slotsLogic.SetGarageController(controller);
		profile.AddSlotsLoadedListener(OnSlotsLoaded);
		profile.fpk(OnSlotSelected);
	}

	private void OnSlotsLoaded(FasterList<ItemSlotData> slots)
	{
		_slots.Clear();
		for (int i = 0; i < slots.Count; i++)
		{
			_slots[(int)slots[i].id] = slots[i];
		}
		slotOrder.Refresh(_slots, profile.GetCurrentSlot(), uint.MaxValue);
	}

	private void OnSlotSelected(uint slotId)
	{
		ItemSlotData slot;
		if (_slots.TryGetValue((int)slotId, out slot))
		{
			slotsLogic.OnActiveLoadoutChanged(slotId, slot);
		}
	}
}
