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

    Boolean __nb8d3819a2853da9defb8063e() { return GetFlag(); }
    void __n4b13f66df719919be3d84162(Boolean flag) { SetFlag(flag); }
    Dispatcher<FireEventArgs, Int32> __n764e9eee41610a3250f35f7a() { return GetOnFlagChanged(); }
    Boolean IsAlive() { return GetFlag(); }
    Boolean isAlive { get { return GetFlag(); } }
    Boolean IsValidTarget() { return GetFlag(); }
}
