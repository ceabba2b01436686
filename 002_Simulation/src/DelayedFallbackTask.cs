/// <summary>
/// Abstract network task whose Execute posts a BusMessage wrapping itself to GlobalEventHub, at
/// priority 1 on channel 0, with an empty alternative behaviour.
/// </summary>
internal abstract class DelayedFallbackTask : NetworkTaskBase
{
    public DelayedFallbackTask(string layerName, string serviceName, int flags) : base(layerName, serviceName, flags)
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
