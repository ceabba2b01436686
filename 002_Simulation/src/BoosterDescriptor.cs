/// <summary>
/// Forwards category and size unchanged to ItemDescriptor, changing only activability.
/// </summary>
internal sealed class BoosterDescriptor : ItemDescriptor {
    public BoosterDescriptor(ItemCategory category, ItemSize size) : base(category, size) {
    }
    public override bool isActivable {
        get {
            // Same for every instance, whatever category or size it holds.
            return false;
        }
    }
}
