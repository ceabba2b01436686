internal interface OwnerComponent
{
    CubeVisual inputWrapper { get; }
    float __n6ca2799709ca5c8a1835ff62();
}
