internal sealed class MessageQueueService
{
}
