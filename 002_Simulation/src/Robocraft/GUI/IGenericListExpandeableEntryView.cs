/*
 * List row view that adds a settable IsHeaderEntry flag to the base row contract.
 */
namespace Robocraft.GUI
{
	public interface IGenericListExpandeableEntryView : IGenericListEntryView
	{
		bool IsHeaderEntry { get; set; }
	}
}
