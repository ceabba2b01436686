internal sealed class RobotNameService
{
}
