internal sealed class TeamBaseCaptureStartCommand : RobotMotionStateCommand
{
    public override void Execute()
    {
        Registry.InvokeStart(_state.playerId);
    }
}
