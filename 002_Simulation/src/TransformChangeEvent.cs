/// <summary>
/// A multicast event for pairs of transforms. Adding and removing handlers is synchronized on the
/// instance. Raise reads the delegate without a lock, and because delegates are immutable, each
/// raise calls one consistent list.
/// </summary>
internal sealed class TransformChangeEvent
{
    public TransformChangeEvent()
    {
        // Starting from a no-op handler means Raise never needs a null check, even after every
        // real handler has been removed.
        handlers = NoOp;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddHandler(System.Action<UnityEngine.Transform, UnityEngine.Transform> handler)
    {
        handlers += handler;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveHandler(System.Action<UnityEngine.Transform, UnityEngine.Transform> handler)
    {
        handlers -= handler;
    }

    public void Raise(UnityEngine.Transform previous, UnityEngine.Transform current)
    {
        handlers(previous, current);
    }

    private static void NoOp(UnityEngine.Transform previous, UnityEngine.Transform current)
    {
    }

    private System.Action<UnityEngine.Transform, UnityEngine.Transform> handlers;
}
