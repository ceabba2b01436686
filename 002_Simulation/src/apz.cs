using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class apz
{
    private readonly Dictionary<int, Dictionary<Renderer, Material[]>> _originalMaterials = new Dictionary<int, Dictionary<Renderer, Material[]>>();

    public void pns(Renderer[] renderers, int machineId, Action<Material, int> materialSetter)
    {
        Dictionary<Renderer, Material[]> originals;
        if (!_originalMaterials.TryGetValue(machineId, out originals))
        {
            originals = new Dictionary<Renderer, Material[]>();
            _originalMaterials[machineId] = originals;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            Renderer renderer = renderers[i];
            if (renderer == null)
            {
                continue;
            }
            Material[] current = renderer.sharedMaterials;
            if (!originals.ContainsKey(renderer))
            {
                originals[renderer] = current;
            }
            Material[] replaced = new Material[current.Length];
            for (int j = 0; j < current.Length; j++)
            {
                replaced[j] = current[j] != null ? new Material(current[j]) : null;
                if (replaced[j] != null && materialSetter != null)
                {
                    materialSetter(replaced[j], machineId);
                }
            }
            renderer.sharedMaterials = replaced;
        }
    }

    public void pnt(Renderer[] renderers, int machineId)
    {
        Dictionary<Renderer, Material[]> originals;
        if (!_originalMaterials.TryGetValue(machineId, out originals))
        {
            return;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            Renderer renderer = renderers[i];
            Material[] materials;
            if (renderer != null && originals.TryGetValue(renderer, out materials))
            {
                renderer.sharedMaterials = materials;
                originals.Remove(renderer);
            }
        }
        if (originals.Count == 0)
        {
            _originalMaterials.Remove(machineId);
        }
    }
}
