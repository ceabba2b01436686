internal sealed class TeamBaseInitialiseCommand : RobotMotionStateCommand
{
    public override void Execute()
    {
        Registry.InvokeReset(_state.playerId);
    }
}
