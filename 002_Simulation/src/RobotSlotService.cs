internal sealed class RobotSlotService
{
}
