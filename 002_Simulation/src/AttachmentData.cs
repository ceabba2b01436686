/// <summary>
/// Get and set access to one float factor, and reads of the camera shake, spent rate-of-fire token
/// and rotation cost.
/// </summary>
internal interface AttachmentData
{
    float GetFactor();
    void SetFactor(float factor);
    float GetCameraShake();
    float GetRofTokenSpent();
    float GetRotationCost();
}
