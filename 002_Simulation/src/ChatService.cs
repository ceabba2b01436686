internal sealed class ChatService
{
}
