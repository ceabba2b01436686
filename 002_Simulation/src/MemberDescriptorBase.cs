internal abstract class MemberDescriptorBase : TypedValueBase
{
	public override object GetValue()
	{
		return Get();
	}

	public virtual object Get()
	{
		return GetValue();
	}

	public override void SetValue(object value)
	{
		Set(value);
	}

	public virtual void Set(object value)
	{
		SetValue(value);
	}

	public override int GetIndex()
	{
		return GetKind();
	}

	public virtual int GetKind()
	{
		return GetIndex();
	}

	public override TypedValueBase Merge(TypedValueBase other)
	{
		return From(other);
	}

	public virtual TypedValueBase From(TypedValueBase other)
	{
		return CopyFrom(other);
	}

	public virtual TypedValueBase CopyFrom(TypedValueBase other)
	{
		return From(other);
	}

	public virtual bool Equals(MemberDescriptorBase other)
	{
		return IsSameAs(other);
	}

	public virtual bool IsSameAs(MemberDescriptorBase other)
	{
		return Equals(other);
	}
}
