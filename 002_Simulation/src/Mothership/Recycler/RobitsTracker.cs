namespace Mothership.Recycler
{
	internal sealed class RobitsTracker
	{
	}
}
