/// <summary>
/// Get and set access to one float factor.
/// </summary>
internal interface AttachmentData
{
    float GetFactor();
    void SetFactor(float factor);

    float GetRotationCost() { return GetFactor(); }
    float GetPowerConsumption() { return GetFactor(); }
    void SetManaCost(float manaCost) { SetFactor(manaCost); }
    float PowerPerShot { get { return GetFactor(); } }
    float GetParameters() { return GetFactor(); }
    float speedDepletionRate { get { return GetFactor(); } }
}
