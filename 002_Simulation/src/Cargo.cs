/*
 * Activity flag, Animation and state name, with dispatchers for state change, start, stop and
 * finish, each carrying the Cargo sender and an Int32.
 */
using System;
using Svelto.ECS.Legacy;
using UnityEngine;

internal interface Cargo
{
    bool IsActive();

    void SetActive(bool active);

    Animation GetAnimation();
    string GetStateName();
    Dispatcher<Cargo, Int32> GetOnStateChanged();

    Dispatcher<Cargo, Int32> GetOnStarted();

    Dispatcher<Cargo, Int32> GetOnStopped();

    Dispatcher<Cargo, Int32> GetOnFinished();

    Dispatcher<Cargo, Int32> GetCollisionExited();

    Dispatcher<Cargo, Int32> GetTriggerExited();

    Dispatcher<Cargo, Int32> WeaponSelected { get; }

    Dispatcher<Cargo, Int32> WeaponDeselected { get; }

    bool __nd2890f042951e838e5861cd8() { return IsActive(); }
    void __n4afede430cfd3029f9284756(bool active) { SetActive(active); }
    Animation __nd171d02a454419f5787ffec6() { return GetAnimation(); }
    string __n0bb15136a545c295ce4a8cd9() { return GetStateName(); }
    Dispatcher<Cargo, Int32> __n15f172843e861eea97aca56f() { return GetOnStateChanged(); }
    Dispatcher<Cargo, Int32> __nd1137e59b581e5efbee61d69() { return GetOnStarted(); }
    Dispatcher<Cargo, Int32> __n44491a10e7f84e27ac9057d6() { return GetOnStopped(); }
    Dispatcher<Cargo, Int32> __n0d3dafa0efc207ab14347df0() { return GetOnFinished(); }
}
