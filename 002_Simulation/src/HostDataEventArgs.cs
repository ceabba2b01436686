/*
 * Event arguments that carry an array of host entries to event handlers.
 */
using UnityEngine;

internal sealed class HostDataEventArgs : System.EventArgs
{
    public HostDataEventArgs(HostData[] hosts)
    {
        Hosts = hosts;
    }

    public HostData[] Hosts;

}
