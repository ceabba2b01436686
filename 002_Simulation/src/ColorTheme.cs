/*
 * Text styling values: a label with primary and secondary colours, and optionally bold, plus
 * default outline, shadow and glow colours set by field initializers.
 */
using UnityEngine;

internal sealed class ColorTheme
{
    public Color PrimaryColor;

    public Color OutlineColor = new Color(0f, 0.376f, 1f, 0.49f);

    public bool IsBold;

    public Color ShadowColor = new Color(0f, 0f, 0f, 1f);

    public Color SecondaryColor;

    public Color GlowColor = new Color(0.506f, 0f, 0f, 0.435f);

    public string Label;

    public ColorTheme(string inputText, Color colour, Color valueColour)
    {
        this.Label = inputText;
        this.PrimaryColor = colour;
        this.SecondaryColor = valueColour;
    }

    public ColorTheme(string inputText, Color colour, Color valueColour, bool isBattleLatency)
    {
        this.Label = inputText;
        this.PrimaryColor = colour;
        this.SecondaryColor = valueColour;
        // Only this constructor sets IsBold; the other leaves it false.
        this.IsBold = isBattleLatency;
    }
}
