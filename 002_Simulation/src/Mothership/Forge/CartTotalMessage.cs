namespace Mothership.Forge
{
	internal sealed class CartTotalMessage
	{
		public long cartTotal;
	}
}
