internal sealed class ChatLogService
{
}
