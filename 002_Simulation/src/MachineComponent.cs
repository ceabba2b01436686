internal interface MachineComponent : IEventHandler3<string>
{
    bool IsGrounded();
}
