/*
 * A sealed, serializable subclass of WeaponRaycast that adds no members.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Rewired;
using UnityEngine;

[Serializable]
public sealed class AIWeaponRaycast : WeaponRaycast
{
}
