/// <summary>
/// Averages the changes between successive added values, not the values themselves, over a
/// fixed-size ring buffer. Average always divides by the full buffer size, so until IsFull returns
/// true the slots not yet written count as zeros.
/// </summary>
internal sealed class MovingAverage
{
    public MovingAverage(int size)
    {
        samples = new float[size];
    }

    public void Add(float value)
    {
        // Stores the difference from the previous value, and the first value is measured from 0.
        // For example, Add(10) then Add(12) stores 10 and then 2.
        samples[index] = value - lastValue;
        lastValue = value;
        if (count < samples.Length)
        {
            ++count;
        }

        if ((++index) == samples.Length)
        {
            index = 0;
        }
    }

    public bool IsFull()
    {
        return count == samples.Length;
    }

    public float Average()
    {
        float total = 0.0f;
        for (int i = 0; i < samples.Length; ++i)
        {
            total += samples[i];
        }

        return total / samples.Length;
    }

    private float[] samples;

    private float lastValue;

    private int index;

    private int count;
}
