/// <summary>
/// Get and set access to one float factor.
/// </summary>
internal interface AttachmentData
{
    float GetFactor();
    void SetFactor(float factor);
}
