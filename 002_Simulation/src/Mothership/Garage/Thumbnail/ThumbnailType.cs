/*
 * Where a garage thumbnail is shown: Garage, Shop or Other.
 */
namespace Mothership.Garage.Thumbnail
{
	public enum ThumbnailType
	{
		Garage,
		Shop,
		Other
	}
}
