internal interface MachineComponent : IEventHandler3<string>
{
    bool __naae55da8a55bc9e9aae8ee6a();
}
