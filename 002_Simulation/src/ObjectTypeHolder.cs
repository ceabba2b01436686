using System;

internal static class ObjectTypeHolder
{
    public static readonly Type NullType = typeof(object);

    public static readonly Type EnumType = typeof(Enum);

    public static readonly Type DecimalType = typeof(decimal);

    public static bool IsDateTimeType(Type type)
    {
        return type == typeof(DateTime);
    }
}
