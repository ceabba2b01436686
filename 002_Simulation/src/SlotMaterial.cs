/*
 * Value type pairing a slot Transform with a Material.
 */
using UnityEngine;

internal struct SlotMaterial
{
    public Transform Slot;
    public Material Material;
}
