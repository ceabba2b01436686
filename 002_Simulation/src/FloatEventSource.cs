/*
 * A multicast float event whose delegate starts as a shared static no-op, so Raise can invoke it
 * with no null check even when nothing has subscribed.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class FloatEventSource
{
    private Action<float> listeners;

    private static Action<float> cachedNoOp;

    public FloatEventSource()
    {
        Action<float> noOp;

        if ((noOp = cachedNoOp) == null)
        {
            cachedNoOp = DoNothing;
            noOp       = cachedNoOp;
        }

        listeners = noOp;
    }

    /// <summary>
    /// Synchronized locks on this instance, so subscribe and unsubscribe run one at a time; Raise
    /// takes no lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Subscribe(Action<float> listener)
    {
        listeners += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Unsubscribe(Action<float> listener)
    {
        listeners -= listener;
    }

    public void Raise(float value)
    {
        listeners.Invoke(value);
    }

    private static void DoNothing(float value)
    {
    }
}
