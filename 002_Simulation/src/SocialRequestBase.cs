/// <summary>
/// Base for social network tasks. Every request uses priority 1 and channel 0 and installs an empty
/// alternative behaviour in its constructor. On Execute it only registers itself with the global
/// event hub, wrapped in a BusMessage.
/// </summary>
abstract class SocialRequestBase : NetworkTaskBase
{
    public SocialRequestBase(string serviceName, string operationName, int flags) : base(serviceName, operationName, flags)
    {
        serviceBehaviour.SetAlternativeBehaviour(() => { }, ObfuscatedStrings.GetString(1517074627));
    }

    protected override short Priority()
    {
        return 1;
    }

    protected override byte GetChannel()
    {
        return 0;
    }

    public override void Execute()
    {
        GlobalEventHub.Instance().Register(new BusMessage(this));
    }
}
