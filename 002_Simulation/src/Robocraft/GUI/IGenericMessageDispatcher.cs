namespace Robocraft.GUI
{
	public interface IGenericMessageDispatcher
	{
		void HandleGenericMessage(GenericComponentMessage message);
	}
}
