using System;
using System.Runtime.CompilerServices;

internal sealed class PhysicsObjectEngine
{
    private Action<TransformSnapshot> onReleaseStarted = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnReleaseStarted(Action<TransformSnapshot> handler)
    {
        onReleaseStarted += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnReleaseStarted(Action<TransformSnapshot> handler)
    {
        onReleaseStarted -= handler;
    }

    public void StartRelease(TransformSnapshot snapshot)
    {
        onReleaseStarted(snapshot);
    }
}
