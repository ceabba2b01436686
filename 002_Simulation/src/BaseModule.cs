/*
 * Item descriptor with activation fixed on; category and size pass unchanged to the base
 * constructor.
 */
using UnityEngine;

internal sealed class BaseModule : ItemDescriptor {

    public BaseModule(ItemCategory category, ItemSize size) : base(category, size) {}

	public override bool isActivable {
		get {
			return true;
		}
	}

}
