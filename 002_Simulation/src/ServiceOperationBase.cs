/// <summary>
/// Base for parsed requests sent on channel 0 with priority 1; Execute does not run the request
/// itself but registers a BusMessage wrapping it on the global event hub.
/// </summary>
internal abstract class ServiceOperationBase<T> : ParsedRequestBase<T>
{
    public ServiceOperationBase(string errorTitle, string errorMessage, int code) : base(errorTitle, errorMessage, code)
    {
        Svelto.ServiceLayer.ServiceBehaviour behaviour = serviceBehaviour;
        behaviour.SetAlternativeBehaviour(() => { }, ObfuscatedStrings.GetString(1517074627));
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
