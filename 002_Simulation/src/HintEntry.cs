/*
 * Immutable pair of an icon texture and the text of one hint.
 */
using UnityEngine;

struct HintEntry
{
    public readonly Texture2D Icon;
    public readonly string Text;

    public HintEntry(Texture2D icon, string text)
    {
        Icon = icon;
        Text = text;
    }
}
