using Svelto.DataStructures;

namespace Services
{
	public class WeaponOrder
	{
		public const int MAX_WEAPON_CATEGORY_PER_MACHINE = 5;

		public WeaponOrder(int[] order)
		{
			_order = new FasterList<int>(order);
		}

		public int Count()
		{
			return _order.Count;
		}

		public int GetItemDescriptorKeyByIndex(int index)
		{
			return index < _order.Count ? _order[index] : 0;
		}

		public bool Contains(int category)
		{
			return _order.Contains(category);
		}

		public bool Contains(ItemDescriptor itemDescriptor)
		{
			return Contains(EntityGroupMapper.GetItemCategory(itemDescriptor));
		}

		public void Clear()
		{
			_order.Clear();
		}

		public FasterList<int> _order;
	}
}
