internal sealed class HudNotificationController
{
}
