/// <summary>
/// Exposes a CubeInput value from the implementing object.
/// </summary>
internal interface ICubeInputSource
{
    CubeInput GetCubeInput();
}
