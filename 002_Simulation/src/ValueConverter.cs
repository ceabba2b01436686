/*
 * Wraps an object in a TypedValueBase subclass chosen by type. Already-wrapped values pass through
 * unchanged. Otherwise the given type, or the value's runtime type when none is given, is
 * unwrapped and matched against a chain of checks in which the first match wins. Enum and other
 * value types return their own boxed value; every other branch receives a non-null value through
 * SetValue.
 */
using System;
using System.Runtime.Serialization;

internal static class ValueConverter
{
	/// <summary>
	/// Matches the type itself or any class deriving from it; implemented interfaces don't count.
	/// </summary>
	private static bool IsOfType<T>(Type type)
	{
		Type expectedType = typeof(T);
		return type == expectedType || type.IsSubclassOf(expectedType);
	}

	public static TypedValueBase Wrap(object value, Type type)
	{
		TypedValueBase typedValue = value as TypedValueBase;
		if (typedValue != null)
		{
			return typedValue;
		}
		// With no type and a null value there is nothing to inspect, so an empty BoxedValueData is
		// returned.
		if (type == null)
		{
			if (value != null)
			{
				type = value.GetType();
			}
			else
			{
				return new BoxedValueData();
			}
		}
		type = TypeModifierHelper.UnwrapElementType(type);
		if (type == ObjectTypeHolder.NullType)
		{
			typedValue = new BoxedValueData();
			if (value != null && value.GetType() != ObjectTypeHolder.NullType)
			{
				typedValue.SetValueType(value.GetType());
			}
		}
		else if (ValueConverter.IsOfType<Array>(type))
		{
			typedValue = new ArrayValue();
		}
		else if (ValueConverter.IsOfType<string>(type))
		{
			typedValue = new StringValue();
		}
		else if (ValueConverter.IsOfType<IntPtr>(type))
		{
			typedValue = new IntPtrValue();
		}
		else if (ValueConverter.IsOfType<UIntPtr>(type))
		{
			typedValue = new CodeValue();
		}
		else if (ValueConverter.IsOfType<ulong>(type))
		{
			typedValue = new CharBox();
		}
		else if (ValueConverter.IsOfType<uint>(type))
		{
			typedValue = new UintValue();
		}
		else if (ValueConverter.IsOfType<ushort>(type))
		{
			typedValue = new UShortValue();
		}
		else if (ValueConverter.IsOfType<long>(type))
		{
			typedValue = new Int64Value();
		}
		else if (ValueConverter.IsOfType<int>(type))
		{
			typedValue = new IntegerValue();
		}
		else if (ValueConverter.IsOfType<short>(type))
		{
			typedValue = new ShortValue();
		}
		else if (ValueConverter.IsOfType<byte>(type))
		{
			typedValue = new ByteVariable();
		}
		else if (ValueConverter.IsOfType<sbyte>(type))
		{
			typedValue = new BooleanValue();
		}
		else if (ValueConverter.IsOfType<double>(type))
		{
			typedValue = new DoubleValue();
		}
		else if (ValueConverter.IsOfType<float>(type))
		{
			typedValue = new FloatSerializableValue();
		}
		else if (ValueConverter.IsOfType<bool>(type))
		{
			typedValue = new ByteValue();
		}
		else if (ValueConverter.IsOfType<char>(type))
		{
			typedValue = new CharValue();
		}
		else if (ObjectTypeHolder.IsDateTimeType(type))
		{
			BoxedValueData taggedValue = new BoxedValueData();
			taggedValue.SetValueType(type);
			typedValue = taggedValue;
		}
		else if (ValueConverter.IsOfType<Enum>(type))
		{
			// Enums must be tested before ValueType, which they also derive from. A null value
			// gives the enum's zero value, and an int 2 becomes the member with value 2 through
			// Enum.ToObject.
			Enum enumValue;
			if (value == null)
			{
				enumValue = (Enum)Activator.CreateInstance(type);
			}
			else if (type == ObjectTypeHolder.EnumType && value is Enum)
			{
				enumValue = (Enum)value;
			}
			else
			{
				enumValue = (Enum)Enum.ToObject(type, value);
			}
			typedValue = new BoxedValue2(enumValue);
			return typedValue;
		}
		else if (ValueConverter.IsOfType<ValueType>(type))
		{
			// A null value gets a default instance; for DecimalType it is built with
			// GetSafeUninitializedObject instead of Activator.
			if (value == null)
			{
				object defaultValue;
				if (type == ObjectTypeHolder.DecimalType)
				{
					defaultValue = FormatterServices.GetSafeUninitializedObject(ObjectTypeHolder.DecimalType);
				}
				else
				{
					defaultValue = Activator.CreateInstance(type);
				}
				typedValue = new BoxedValue(defaultValue);
			}
			else
			{
				if (value.GetType() != type)
				{
					// If ChangeType throws, the error is swallowed and the original value is boxed
					// unchanged.
					try
					{
						value = Convert.ChangeType(value, type);
					}
					catch
					{
					}
				}
				typedValue = new BoxedValue(value);
			}
			return typedValue;
		}
		else
		{
			typedValue = new BoxedValueData();
		}
		if (value != null)
		{
			typedValue.SetValue(value);
		}
		return typedValue;
	}
}
