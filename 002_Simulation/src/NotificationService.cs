internal sealed class NotificationService
{
}
