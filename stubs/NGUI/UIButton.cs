// Stand-in for NGUI's UIButton.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool mIsEnabled = true;

    public virtual bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            if (mIsEnabled == value)
            {
                return;
            }
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public void OnClick()
    {
        if (current != null || !isEnabled)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
