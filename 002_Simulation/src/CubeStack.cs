/// <summary>
/// Mutable pair of a cube type and an unsigned count of cubes of that type.
/// </summary>
internal sealed class CubeStack
{
	public CubeTypeID CubeType;
	public uint Amount;
}
