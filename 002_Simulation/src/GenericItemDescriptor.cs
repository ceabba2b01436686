/*
 * Forwards category and size unchanged to the base descriptor and marks every item activable.
 */
#pragma warning disable 109

internal sealed class GenericItemDescriptor : ItemDescriptor
{
  public GenericItemDescriptor(ItemCategory category, ItemSize size)
    : base(category, size)
  {
  }

  public override bool isActivable
  {
    get
    {
      // Constant, so category and size never affect activation.
      return true;
    }
  }
}
