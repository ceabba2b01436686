internal interface OwnerComponent
{
    CubeVisual inputWrapper { get; }
    float GetMaxVelocity();
}
