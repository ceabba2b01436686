/*
 * Boolean flag with a setter, plus dispatchers for flag change and flag set.
 */
using System;
using Svelto.ECS.Legacy;

internal interface FireEventArgs
{
    Boolean GetFlag();

    void SetFlag(Boolean flag);

    Dispatcher<FireEventArgs, Int32> GetOnFlagChanged();
    Dispatcher<FireEventArgs, Int32> GetOnFlagSet();
}
