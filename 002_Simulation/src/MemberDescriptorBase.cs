internal abstract class MemberDescriptorBase : TypedValueBase
{
	public override int GetIndex()
	{
		return GetKind();
	}

	public virtual int GetKind()
	{
		return GetIndex();
	}

	public abstract bool Equals(MemberDescriptorBase other);
}
