internal sealed class TeamBaseFinalSectionCommand : RobotMotionStateCommand
{
    public override void Execute()
    {
        Registry.InvokeStop(_state.playerId);
    }
}
