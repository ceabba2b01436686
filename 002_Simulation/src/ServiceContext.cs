/*
 * Holds three dependencies that the IoC container fills through setter injection. Their getters
 * are private, so only this class can read them.
 */
using Simulation;
using Svelto.IoC;

internal sealed class ServiceContext
{
    TimedEffect timedEffect;

    CubeCatalog catalog;

    TargetHandlerRegistry registry;

    EffectRegistry session;

    [Inject]
    public CubeCatalog Catalog
    {
        private get { return catalog; }
        set { catalog = value; }
    }

    [Inject]
    public TargetHandlerRegistry Registry
    {
        private get { return registry; }
        set { registry = value; }
    }

    [Inject]
    public EffectRegistry Session
    {
        private get { return session; }
        set { session = value; }
    }

    public byte[] CreatePayload()
    {
        return null;
    }
}
