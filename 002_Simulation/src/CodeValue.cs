/*
 * Holds a UIntPtr as one kind of typed value, identified by index 3, and converts other typed
 * values into it. CopyFrom dispatches on the source's GetIndex, casts the source to the matching
 * class and widens its number. Clone copies both the value and the type tag.
 */
using System;
using UnityEngine;

internal sealed class CodeValue : TypedValueBase
{
	private UIntPtr value;

	public CodeValue()
	{
	}

	public UIntPtr GetValue7()
	{
		return this.value;
	}

	public void SetValue(UIntPtr a)
	{
		this.value = a;
	}

	public override TypedValueBase Clone()
	{
		CodeValue copy = new CodeValue();
		copy.SetValue(this.value);
		copy.SetValueType(base.GetValueType());
		return copy;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValue()
	{
		return this.GetValue7();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(object a)
	{
		// Unboxes, so the object must be a boxed UIntPtr or the cast throws InvalidCastException.
		this.SetValue((UIntPtr)a);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetIndex()
	{
		return 3;
	}

	public override TypedValueBase Merge(TypedValueBase a)
	{
		// The type tag is copied before the switch, so an unsupported index throws after the tag
		// has already changed.
		base.SetValueType(a.GetValueType());
		switch (a.GetIndex())
		{
		case 3:
			this.SetValue(((CodeValue)a).GetValue7());
			break;
		case 1:
			this.SetValue((UIntPtr)(uint)((ByteVariable)a).GetByteValue());
			break;
		case 4:
			this.SetValue((UIntPtr)(ulong)((IntegerValue)a).GetValue5());
			break;
		case 18:
			this.SetValue((UIntPtr)(uint)((UShortValue)a).GetValue3());
			break;
		case 10:
			this.SetValue((UIntPtr)((UintValue)a).GetStoredValue());
			break;
		case 20:
			this.SetValue((UIntPtr)(ulong)((Int64Value)a).GetValue6());
			break;
		case 8:
			this.SetValue((UIntPtr)((CharBox)a).GetChar());
			break;
		case 16:
			this.SetValue((UIntPtr)((BoxedValueData)a).GetValue4());
			break;
		case 22:
			// Casting a float to ulong drops the fraction: 3.7 becomes 3.
			this.SetValue((UIntPtr)(ulong)((FloatSerializableValue)a).GetFloat());
			break;
		case 23:
			this.SetValue(new UIntPtr(Convert.ToUInt64(((BoxedValue2)a).GetBoxedValue())));
			break;
		case 7:
			SetValue((UIntPtr)(ulong)((DoubleValue)a).GetDouble());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
