sealed class ManualTimeSource : ITimeSource
{
    float _value;

    public float GetValue()
    {
        return _value;
    }

    public void SetValue(float value)
    {
        _value = value;
    }
}
