namespace Mothership.Recycler
{
	internal sealed class CartTotalChangedMessage
	{
	}
}
