/// <summary>
/// Get and set access to a single float weight.
/// </summary>
internal interface IWeightedValue
{
    float GetWeight();
    void SetWeight(float weight);
}
