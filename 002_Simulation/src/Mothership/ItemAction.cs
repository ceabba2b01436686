namespace Mothership
{
	internal enum ItemAction
	{
	}
}
