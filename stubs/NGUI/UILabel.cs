// Stand-in for NGUI's UILabel.
using UnityEngine;

public class UILabel : UIWidget
{
    private string mText = string.Empty;

    private Color mEffectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }
}
