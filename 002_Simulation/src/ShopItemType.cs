/// <summary>
/// The kinds of item sold in the shop: crates, premium, cubes and lifetime premium.
/// </summary>
public enum ShopItemType
{
	Crate,
	Premium,
	Cube,
	PremiumForLife
}
