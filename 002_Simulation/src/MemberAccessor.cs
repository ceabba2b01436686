/*
 * Describes one element of an array through the target array, a 64-bit index and a member Type,
 * and reads and writes go straight to that array slot. Its kind number is 19. Clones share the
 * same array reference, and equality compares the index and the array instance, so two accessors
 * are equal only for the same array object and slot.
 */
using System;

internal sealed class MemberAccessor : MemberDescriptorBase
{
    // Fields
    private Array _target;
    private long _index;
    private Type _member;

    // Methods
    public Array GetTarget()
    {
        return this._target;
    }

    public void SetTarget(Array target)
    {
        this._target = target;
    }

    public long GetIndex()
    {
        return this._index;
    }

    public void SetIndex(long index)
    {
        this._index = index;
    }

    public Type GetMember()
    {
        return this._member;
    }

    public void SetMember(Type member)
    {
        this._member = member;
    }

    public override object GetValue()
    {
        // An index outside the array's bounds makes Array.GetValue throw.
        return this._target.GetValue(this._index);
    }

    public override void SetValue(object value)
    {
        this._target.SetValue(value, this._index);
    }

    public override int GetKind()
    {
        return 19;
    }

    public override TypedValueBase CopyFrom(TypedValueBase other)
    {
        this.SetValueType(other.GetValueType());
        int kind = other.GetIndex();
        // When the value read is 19, the source is cast and its target, index and member are
        // copied. Otherwise ArgumentOutOfRangeException is thrown after the value type has already
        // been copied.
        if (kind == 19)
        {
            MemberAccessor source = (MemberAccessor)other;
            this.SetTarget(source.GetTarget());
            this.SetIndex(source.GetIndex());
            this.SetMember(source.GetMember());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override TypedValueBase Clone()
    {
        MemberAccessor copy = new MemberAccessor();
        copy.SetTarget(this._target);
        copy.SetIndex(this._index);
        copy.SetMember(this.GetMember());
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public override bool Equals(MemberDescriptorBase other)
    {
        MemberAccessor accessor = (MemberAccessor)other;
        if (this.GetIndex() == accessor.GetIndex())
        {
            return (object)this.GetTarget() == (object)accessor.GetTarget();
        }
        return false;
    }
}
