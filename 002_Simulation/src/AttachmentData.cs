/// <summary>
/// Get and set access to one float factor.
/// </summary>
internal interface AttachmentData
{
    float GetFactor();
    void SetFactor(float factor);

    float GetRotationCost() { return GetFactor(); }
    float GetPowerConsumption() { return GetFactor(); }
    float __n3f9deda0fdc84801eda80964() { return GetFactor(); }
    void __n2984db09c269e7b7c71fe143(float factor) { SetFactor(factor); }
    void SetManaCost(float manaCost) { SetFactor(manaCost); }
    float PowerPerShot { get { return GetFactor(); } }
    float GetParameters() { return GetFactor(); }
    float speedDepletionRate { get { return GetFactor(); } }
}
