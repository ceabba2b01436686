/*
 * Single-method contract that hands a GenericComponentMessage to whatever implements it.
 */
namespace Robocraft.GUI
{
	public interface IGenericMessageDispatcher
	{
		void DispatchGenericMessage(GenericComponentMessage message);
	}
}
