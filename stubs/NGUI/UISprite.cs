// Stand-in for NGUI's UISprite.
using UnityEngine;

public class UISprite : UIWidget
{
    private string mSpriteName;

    private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
