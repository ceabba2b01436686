/// <summary>
/// Abstract TypedValueBase that always reports null and throws InvalidOperationException from the
/// object-based GetValue and SetValue.
/// </summary>
internal abstract class ValueSlotBase : TypedValueBase
{
    protected ValueSlotBase()
    {
    }

    public override object GetValue()
    {
        throw new System.InvalidOperationException();
    }

    public override void SetValue(object value)
    {
        throw new System.InvalidOperationException();
    }

    public override bool IsNull()
    {
        return true;
    }
}
