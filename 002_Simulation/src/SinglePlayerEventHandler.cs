/*
 * Weak broadcaster whose priority is its single-player event code cast to a byte.
 */
using System.Runtime.CompilerServices;

internal abstract class SinglePlayerEventHandler<T0> : WeakActionBroadcaster<T0>
{
    public abstract SinglePlayerServiceLayer.Photon.SinglePlayerEventCode GetEventCode();

    [SpecialName]
    public override int GetPriority()
    {
        return (byte)GetEventCode();
    }
}
