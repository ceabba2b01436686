/*
 * Hooks a console log callback onto the injected ReadyGate once the framework initializes, and
 * unhooks it when the framework is destroyed. The INodeRegistry members return neutral values: 1
 * for alpha and for the maximum channel, and a color reset to one from Find. Dispatch, AddItem and
 * ApplyColors accept their input and do nothing.
 */
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class FrameworkStartupLogger : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, INodeRegistry
{
    float INodeRegistry.GetAlpha(int index)
    {
        return 1f;
    }

    float INodeRegistry.GetMaxColorChannel(int index)
    {
        return 1f;
    }

    void INodeRegistry.Dispatch(int index, ColorRgba color)
    {
    }

    void INodeRegistry.AddItem(gm item)
    {
    }

    void INodeRegistry.ApplyColors(FasterList<Block> list, int listCount)
    {
    }

    ColorRgba INodeRegistry.Find(int index)
    {
        ColorRgba color = new ColorRgba();
        color.ResetToOne();
        return color;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // FrameworkService must already be injected here, since it is dereferenced without a
        // check.
        FrameworkService.Subscribe(LogFrameworkReady);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Passes the same method group used at initialization, so the subscription made there is
        // the one removed.
        FrameworkService.Unsubscribe(LogFrameworkReady);
    }

    [Inject] 
    public ReadyGate FrameworkService { private get; set; }
    
    public void LogFrameworkReady()
    {
        Utility.Console.Log (ObfuscatedStrings.GetString(1517052477));
    }
}
