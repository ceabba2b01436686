namespace Robocraft.GUI
{
	public class GenericComponentMessage
	{
		public MessageType Message;

		public string Target;

		public string Originator;

		public IGenericComponentDataContainer Data;

		private bool _consumed;

		public GenericComponentMessage(MessageType message, string target, string originator)
		{
			Message = message;
			Target = target;
			Originator = originator;
		}

		public GenericComponentMessage(MessageType message, string target, string originator, IGenericComponentDataContainer data)
			: this(message, target, originator)
		{
			Data = data;
		}

		public void Consume()
		{
			_consumed = true;
		}
	}
}
