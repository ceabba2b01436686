/*
 * Swaps a tower mesh between friendly and enemy material sets. Awake clones every assigned
 * material, so later edits leave the originals untouched, and finds the child renderer that
 * SwitchColours needs.
 */
using UnityEngine;

internal sealed class CubeFusionTower : MonoBehaviour
{
    public Material[] friendlyMaterials;
    public Material[] enemyMaterials;

    private MeshRenderer _renderer;

    private void Awake()
    {
        CreateMaterialInstances();
        _renderer = GetComponentInChildren<MeshRenderer>();
    }

    private void CreateMaterialInstances()
    {
        // Both arrays are indexed by the friendly count, so enemyMaterials needs at least that
        // many entries.
        for (int i = 0; i < friendlyMaterials.Length; i++)
        {
            friendlyMaterials[i] = new Material(friendlyMaterials[i]);
            enemyMaterials[i] = new Material(enemyMaterials[i]);
        }
    }

    public void SwitchColours(bool friendly)
    {
        if (friendly)
        {
             _renderer.materials = friendlyMaterials;
        }
        else
        {
            _renderer.materials = enemyMaterials;
        }
    }
}
