internal sealed class TeamBaseStateCommand : RobotMotionStateCommand
{
    public override void Execute()
    {
        Registry.InvokeValueChanged(_state.playerId, _state.moveInput);
    }
}
