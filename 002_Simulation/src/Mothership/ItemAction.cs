namespace Mothership
{
	internal enum ItemAction
	{
		Buy
	}
}
