namespace Mothership.Recycler
{
	internal sealed class PremiumChangedMessage
	{
	}
}
