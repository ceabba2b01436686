/*
 * Drives the per-frame visuals of spinning weapons. Each tick, for every VortexNode, it shows or
 * hides the vortex renderer by spin, heats or cools the heat materials and rotates the barrel. All
 * three read the current spin from the SpinConfigNode indexed by the same entity ID. Add gives
 * each entity its own copies of these materials, so the changes made per entity do not reach other
 * renderers that share the asset.
 */
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

sealed class VortexEffectEngine : SingleNodeEngine<VortexNode>, IQueryableNodeEngine, ITickable
{
    /// <summary>
    /// Number resolved at run time into the name of the material property that stores heat.
    /// </summary>
    const int HEAT_PROPERTY_ID = 1517136430;

    IEngineNodeDB _nodesDB;

    public IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    public void Tick(float deltaSec)
    {
        var nodes = GetNodesDB().QueryNodes<VortexNode>();

        for (int i = 0; i < nodes.Count; i++)
        {
            VortexNode node = nodes[i];

            if (node.vortexComponent.spinVortexRenderer != null)
                UpdateVortex(node);

            if (node.heatComponent.heatRenderers != null)
                UpdateHeat(node, deltaSec);

            RotateBarrel(node, deltaSec);
        }
    }

    /// <summary>
    /// Looks up the SpinConfigNode with this node's ID. The entry must exist and be a
    /// SpinConfigNode, otherwise the cast yields null and the read throws.
    /// </summary>
    float GetSpin(VortexNode node)
    {
        SpinConfigNode spinNode = GetNodesDB().QueryIndexableNodes<SpinConfigNode>()[node.ID] as SpinConfigNode;

        return spinNode.weaponData.GetOutput().elapsedSpinningPercentage;
    }

    void UpdateVortex(VortexNode node)
    {
        float spin = GetSpin(node);
        float threshold = node.vortexComponent.spinVortexThreshold;

        // The renderer is shown only while spin is strictly above the threshold; a spin equal to
        // the threshold hides it.
        node.vortexComponent.spinVortexRenderer.gameObject.SetActive(spin > threshold);
    }

    void UpdateHeat(VortexNode node, float deltaSec)
    {
        Renderer[] renderers = node.heatComponent.heatRenderers;

        for (int i = 0; i < renderers.Length; i++)
        {
            // Only the first material of each renderer is heated, which is the per-entity copy
            // made in Add.
            Material material = renderers[i].sharedMaterials[0];
            string heatProperty = ObfuscatedStrings.GetString(HEAT_PROPERTY_ID);

            if (material.HasProperty(heatProperty))
            {
                float spin = GetSpin(node);
                float increaseSpeed = node.heatComponent.heatIncreaseSpeed;
                float decreaseSpeed = node.heatComponent.heatDecreaseSpeed;

                float heat = material.GetFloat(heatProperty);
                // Heat rises with spin, always falls by decreaseSpeed, and is clamped to 0..1.
                // Example: heat 0.5, spin 1, increase 2, decrease 0.5 and deltaSec 0.1 give 0.5 +
                // (2 - 0.5) * 0.1 = 0.65. At spin 0 the same tick lowers heat by 0.05.
                heat = Mathf.Clamp01(heat + (spin * increaseSpeed - decreaseSpeed) * deltaSec);
                material.SetFloat(heatProperty, heat);
            }
        }
    }

    void RotateBarrel(VortexNode node, float deltaSec)
    {
        float speed = GetBarrelSpeed(node);

        if (speed > 0f)
        {
            Transform barrel = node.barrelComponent.spinBarrelTransform;
            // Rotates about the barrel's local Z axis. Transform.Rotate takes degrees, so speed is
            // in degrees per second. Example: scale 360, spin 0.5 and deltaSec 0.02 give 3.6
            // degrees.
            barrel.Rotate(new Vector3(0f, 0f, speed * deltaSec), Space.Self);
        }
    }

    float GetBarrelSpeed(VortexNode node)
    {
        float spin = GetSpin(node);

        // A spin of zero or below gives no rotation, so the barrel never turns backwards.
        if (spin <= 0f)
            return 0f;

        return node.barrelComponent.spinBarrelSpeedScale * spin;
    }

    protected override void Add(VortexNode node)
    {
        if (node.vortexComponent.spinVortexRenderer != null)
        {
            Renderer vortexRenderer = node.vortexComponent.spinVortexRenderer;
            // Assigning a copy means later changes to this renderer's material affect this entity
            // only.
            vortexRenderer.sharedMaterial = new Material(vortexRenderer.sharedMaterial);
        }

        if (node.heatComponent.heatRenderers != null)
        {
            for (int i = 0; i < node.heatComponent.heatRenderers.Length; i++)
            {
                Renderer heatRenderer = node.heatComponent.heatRenderers[i];
                // sharedMaterials returns an array, so element 0 is replaced and the array is
                // assigned back; editing the returned array alone would not change the renderer.
                Material[] materials = heatRenderer.sharedMaterials;
                materials[0] = new Material(materials[0]);
                heatRenderer.sharedMaterials = materials;
            }
        }
    }

    protected override void Remove(VortexNode node)
    {
        if (node.vortexComponent.spinVortexRenderer != null)
            Object.Destroy(node.vortexComponent.spinVortexRenderer.sharedMaterial);

        if (node.heatComponent.heatRenderers != null)
        {
            for (int i = 0; i < node.heatComponent.heatRenderers.Length; i++)
                Object.Destroy(node.heatComponent.heatRenderers[i].sharedMaterials[0]);
        }
    }
}
