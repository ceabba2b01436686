internal abstract class MemberDescriptorBase : TypedValueBase
{
	public override int GetIndex()
	{
		return GetKind();
	}

	public abstract int GetKind();

	public abstract bool Equals(MemberDescriptorBase other);
}
