// Stand-in for NGUI's UIToggle.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = previous;
        }
    }

    public void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
