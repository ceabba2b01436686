namespace Mothership.Recycler
{
	internal sealed class RemoveCubesFromCartRequest
	{
		public CubeTypeID CubeType;

		public uint CubeId;
	}
}
