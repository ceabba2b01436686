namespace Mothership.Recycler
{
	internal sealed class CubeInventoryChangedMessage
	{
	}
}
