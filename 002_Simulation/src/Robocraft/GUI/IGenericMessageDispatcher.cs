/*
 * A partial interface for receivers of GenericComponentMessage.
 */
namespace Robocraft.GUI
{
	public partial interface IGenericMessageDispatcher
	{
		void HandleGenericMessage(GenericComponentMessage message);
	}
}
