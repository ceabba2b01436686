/// <summary>
/// Compares types structurally. By-ref, pointer and array types must match in kind, and arrays also
/// in rank, before the comparison recurses into their element types. Constructed generics are
/// reduced to their definitions before the final comparison. So List&lt;int&gt;[] equals
/// List&lt;string&gt;[], but int[] differs from int[,]. Two nulls are equal; a single null is not.
/// </summary>
internal static class TypeEquality
{
    public static bool AreTypesEqual(System.Type lhs, System.Type rhs)
    {
        if (lhs == rhs)
            return true;
        if (lhs == null || rhs == null)
            return false;
        if (lhs.IsByRef)
        {
            if (!rhs.IsByRef)
                return false;

            return AreTypesEqual(lhs.GetElementType(), rhs.GetElementType());
        }
        else if (rhs.IsByRef)
            return false;
        if (lhs.IsPointer)
        {
            if (!rhs.IsPointer)
                return false;

            return AreTypesEqual(lhs.GetElementType(), rhs.GetElementType());
        }
        else if (rhs.IsPointer)
            return false;
        if (lhs.IsArray)
        {
            if (!rhs.IsArray)
                return false;
            if (lhs.GetArrayRank() != rhs.GetArrayRank())
                return false;
            return AreTypesEqual(lhs.GetElementType(), rhs.GetElementType());
        }
        else
        {
            if (rhs.IsArray)
                return false;
        }
        // Dictionary<int,string> and Dictionary<string,int> both become Dictionary<,> here and
        // compare equal.
        if (lhs.IsGenericType && !lhs.IsGenericTypeDefinition)
        {
            lhs = lhs.GetGenericTypeDefinition();
        }
        if (rhs.IsGenericType && !rhs.IsGenericTypeDefinition)
        {
            rhs = rhs.GetGenericTypeDefinition();
        }
        if (lhs == rhs)
            return true;
        return false;
    }
}
