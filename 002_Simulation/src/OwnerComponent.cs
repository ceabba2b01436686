internal interface OwnerComponent
{
    CubeVisual inputWrapper { get; }
}
