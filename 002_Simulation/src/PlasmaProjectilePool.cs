/*
 * Pool of PlasmaProjectileMonoBehaviour objects, adding nothing to ObjectPool.
 */
using Simulation.Hardware.Weapons.Plasma;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Pools;
using UnityEngine;

internal sealed class PlasmaProjectilePool : ObjectPool<PlasmaProjectileMonoBehaviour>
{
}
