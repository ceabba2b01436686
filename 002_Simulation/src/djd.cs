using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class djd
{
    const float MinimumProxyMass = 4.0F;

    public void ajjy(Rigidbody rigidbody, FasterList<Block> destroyedCubes, bool isActive, PhysicsProxyBuilder proxyBuilder, ProximityTrigger trigger, TargetType targetType)
    {
        if (proxyBuilder == null || destroyedCubes.Count == 0)
            return;

        proxyBuilder.UpdateSortWeights(destroyedCubes);

        if (isActive)
            proxyBuilder.Rebuild(LayerMasks.ChassisLayerIndex, MinimumProxyMass, rigidbody.transform);
    }
}
