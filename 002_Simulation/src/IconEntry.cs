/*
 * Pairs an icon texture with a locked flag, both fixed at construction.
 */
using UnityEngine;

sealed class IconEntry
{
    public readonly Texture2D icon;
    public readonly bool isLocked;

    public IconEntry(Texture2D icon, bool isLocked)
    {
        this.icon = icon;
        this.isLocked = isLocked;
    }
}
