/*
 * Single-method contract that hands a GenericComponentMessage to whatever implements it.
 */
namespace Robocraft.GUI
{
	public partial interface IGenericMessageDispatcher
	{
		void DispatchGenericMessage(GenericComponentMessage message);
	}
}
