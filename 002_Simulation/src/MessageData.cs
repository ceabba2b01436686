/*
 * Value type holding a message string with unsigned id and size fields.
 */
using System;

internal struct MessageData
{
    internal String Message;
    internal UInt32 Id;
    internal UInt32 Size;
}
