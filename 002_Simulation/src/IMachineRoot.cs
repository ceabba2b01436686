/*
 * Read-only GameObject exposed as the machine root.
 */
using UnityEngine;

internal interface IMachineRoot
{
    GameObject machineRoot { get; }
}
