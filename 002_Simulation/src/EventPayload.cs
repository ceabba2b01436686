/*
 * Value type pairing an InGameStatId with an int amount and an int total.
 */
using System;

internal struct EventPayload
{
    public int Amount;
    public InGameStatId StatId;
    public Int32 Total;
}
