/// <summary>
/// Holds one float behind get and set methods; it reads 0 until SetFloatValue is called.
/// </summary>
internal sealed class FloatValueComponent : IFloatValueComponent
{
    private float _floatValue;

    public float GetFloatValue()
    {
        return _floatValue;
    }

    public void SetFloatValue(float value)
    {
        _floatValue = value;
    }
}
