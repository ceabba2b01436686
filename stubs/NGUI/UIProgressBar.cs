// Stand-in for NGUI's UIProgressBar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public UIWidget foregroundWidget;

    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public void Set(float value, bool notify)
    {
        float clamped = Mathf.Clamp01(value);
        if (mValue == clamped)
        {
            return;
        }
        mValue = clamped;
        ForceUpdate();
        if (notify && current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }

    public virtual void ForceUpdate()
    {
        UISprite sprite = foregroundWidget as UISprite;
        if (sprite != null)
        {
            sprite.fillAmount = mValue;
        }
    }
}
