/// <summary>
/// Plain holder for a float range from minValue to maxValue and a step count. No bounds are
/// checked.
/// </summary>
sealed class StepRange
{
    public float minValue;
    public float maxValue;
    public int stepCount;
}
