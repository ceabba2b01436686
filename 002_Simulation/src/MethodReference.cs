/*
 * Wraps a MethodBase as a TypedValueBase. GetValue and SetValue expose it as object, and GetIndex
 * reports 13 as this subtype's tag. Clone and CopyFrom duplicate both the method and the value
 * type.
 */
using System;
using System.Reflection;

internal sealed class MethodReference : TypedValueBase
{
	private MethodBase method;

	public MethodBase GetMethod()
	{
		return method;
	}

	public void SetMethod(MethodBase value)
	{
		method = value;
	}

	public IntPtr GetFunctionPointer()
	{
		return GetMethod().MethodHandle.GetFunctionPointer();
	}

	public override object GetValue()
	{
		return GetMethod();
	}

	public override void SetValue(object value)
	{
		SetMethod((MethodBase)value);
	}

	public override int GetIndex()
	{
		return 13;
	}

	public override TypedValueBase CopyFrom(TypedValueBase other)
	{
		SetValueType(other.GetValueType());
		int num = other.GetIndex();
		// Only another tag-13 value is accepted. Any other index throws
		// ArgumentOutOfRangeException after the value type has already been copied.
		if (num == 13)
		{
			SetMethod(((MethodReference)other).GetMethod());
		}
		else
		{
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	public override TypedValueBase Clone()
	{
		MethodReference methodReference = new MethodReference();
		methodReference.SetMethod(method);
		methodReference.SetValueType(GetValueType());
		return methodReference;
	}
}
