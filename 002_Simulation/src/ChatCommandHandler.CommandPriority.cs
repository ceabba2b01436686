internal sealed partial class ChatCommandHandler
{
	internal partial struct ChatCommand
	{
		internal enum CommandPriority
		{
			Puny,
			Normal,
			Online,
			Admin,
			SuperAdmin,
			Developer
		}
	}
}
