namespace Mothership.Recycler
{
	internal sealed class AddCubesToCartRequest
	{
		public CubeTypeID CubeType;

		public uint quantity;
	}
}
