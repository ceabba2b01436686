/// <summary>
/// Refers to one element of an array through a per-dimension index list, reading and writing it
/// with Array.GetValue and Array.SetValue. Clone and CopyFrom share the same array and index array
/// objects rather than copying them. Kind 12 tags this variant.
/// </summary>
internal sealed class ArrayElementReference : MemberDescriptorBase
{
    private System.Array _array;
    private int[] _indices;
    private System.Type _indicesType;

    public System.Array GetArray()
    {
        return _array;
    }
    public void SetArray(System.Array array)
    {
        _array = array;
    }
    public int[] GetIndices()
    {
        return _indices;
    }
    public void SetIndices(int[] indices)
    {
        _indices = indices;
    }
    public System.Type GetIndicesType()
    {
        return _indicesType;
    }
    public void SetIndicesType(System.Type indicesType)
    {
        _indicesType = indicesType;
    }
    public override object GetValue()
    {
        // Indices holds one entry per dimension: for a 2x3 array, {1, 2} addresses the last
        // element.
        return GetArray().GetValue(GetIndices());
    }
    public override void SetValue(object value)
    {
        GetArray().SetValue(value, GetIndices());
    }
    public override TypedValueBase Clone()
    {
        var clone = new ArrayElementReference();
        clone.SetArray(GetArray());
        clone.SetIndices(GetIndices());
        clone.SetIndicesType(GetIndicesType());
        clone.SetValueType(GetValueType());
        return clone;
    }
    public override int GetKind()
    {
        return 12;
    }
    public override TypedValueBase CopyFrom(TypedValueBase serializer)
    {
        SetValueType(serializer.GetValueType());
        // Only a source whose index is 12, the value GetKind reports for this type, is accepted;
        // any other source throws ArgumentOutOfRangeException.
        switch (serializer.GetIndex())
        {
            case 12:
            {
                var cloned = (ArrayElementReference)serializer;
                SetArray(cloned.GetArray());
                SetIndices(cloned.GetIndices());
                SetIndicesType(cloned.GetIndicesType());
            }
            break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    public override bool Equals(MemberDescriptorBase obj)
    {
        var other = (ArrayElementReference)obj;
        // Equal only when both refer to the very same array object and their index arrays compare
        // equal through IntArrayUtility.ArraysEqual.
        if (GetArray() == other.GetArray()) return IntArrayUtility.ArraysEqual(GetIndices(), other.GetIndices());
        return false;
    }
}
