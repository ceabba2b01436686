/// <summary>
/// Returns a float range factor from the implementing object.
/// </summary>
internal interface IRangeFactorSource
{
    float GetRangeFactor();
}
