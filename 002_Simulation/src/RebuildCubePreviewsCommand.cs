/*
 * Rebuilds a slot's ghost-cube previews. It destroys the previews at indexes 0 to 7, then creates
 * one inactive ghost cube per pending id, moves the cube and its children to the slot's layer, and
 * applies one shared property block. Inject must supply the SlotUpdate before Execute, because
 * Execute reads it throughout.
 */
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

sealed class RebuildCubePreviewsCommand : ICommand, IInjectableCommand<SlotUpdate>
{
    public RebuildCubePreviewsCommand()
    {
    }

    [Inject]
    internal CommandBuilder ObjectFactory { private get; set; }

    [Inject]
    internal CubeFactory CubeFactory { private get; set; }

    public void Execute()
    {
        int i, j;
        GameObject cube;
        // Clears all eight preview indexes whether or not they held a preview, then calls
        // ResetPreviews.
        for (i = 0; i < 8; i++)
        {
            GameObject preview = _slotUpdate.itemData.GetPreview(i);
            if (preview != null)
            {
                Object.Destroy(preview);
            }
            _slotUpdate.itemData.SetPreview(i, null);
        }
        _slotUpdate.itemData.ResetPreviews();

        // The slot index is used directly as the Unity layer number for the new cubes.
        int layer = _slotUpdate.slotIndex;
        // One block is built with a colour property set to white and reused for every renderer of
        // every cube.
        MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
        propertyBlock.SetColor(ObfuscatedStrings.GetString(1517066059), Color.white);

        for (j = 0; j < _slotUpdate.pendingIds.Count; j++)
        {
            CubeTypeID cubeTypeId = new CubeTypeID();
            cubeTypeId.ID = _slotUpdate.pendingIds[j];
            cube = CubeFactory.CreateGhostCube(cubeTypeId, false);
            // Preview index j matches the index of the pending id it was built from.
            _slotUpdate.itemData.SetPreview(j, cube);
            cube.layer = layer;

            Transform[] children = cube.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                // Children on the turret layer keep their layer; all other children move to the
                // slot layer.
                if (child.gameObject.layer != LayerMasks.TurretLayerIndex)
                {
                    child.gameObject.layer = layer;
                }
            }

            ApplyPropertyBlock(cube, propertyBlock);
            // Cubes are left inactive after being built.
            cube.SetActive(false);
        }
    }

    void ApplyPropertyBlock(GameObject cube, MaterialPropertyBlock propertyBlock)
    {
        foreach (Renderer renderer in cube.GetComponentsInChildren<Renderer>())
        {
            renderer.SetPropertyBlock(propertyBlock);
        }
    }

    /// <summary>
    /// Stores the update and returns this, so a caller can chain straight into Execute.
    /// </summary>
    public ICommand Inject(SlotUpdate slotUpdate)
    {
        _slotUpdate = slotUpdate;
        return this;
    }

    SlotUpdate _slotUpdate;
}
