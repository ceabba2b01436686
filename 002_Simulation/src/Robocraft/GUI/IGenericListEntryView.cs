/*
 * List row view contract. UpdateData takes an untyped object, and Default takes no data.
 */
namespace Robocraft.GUI
{
	public interface IGenericListEntryView
	{
		void UpdateData(object data);

		void Default();
	}
}
