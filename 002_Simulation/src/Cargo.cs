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
}
