/// <summary>
/// A time source that returns the value SetTime last stored, which starts at zero.
/// </summary>
sealed class ManualTimeSource : ITimeSource
{
    float _value;

    public float GetTime()
    {
        return _value;
    }

    public void SetTime(float value)
    {
        _value = value;
    }
}
