/*
 * Exposes an enemy flag and a call that takes a bool for the shield.
 */
using UnityEngine;

internal interface ShieldComponent
{
    bool isEnemy { get; }
    void EnableShield(bool p0);
}
