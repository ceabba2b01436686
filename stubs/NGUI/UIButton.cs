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
        // As NGUI does during a click: the camera that caught it and the touch at the pointer.
        UICamera.currentCamera = UICamera.mainCamera ?? Camera.main;
        UICamera.currentTouch = new UICamera.MouseOrTouch { pos = Input.mousePosition, current = gameObject, pressed = gameObject };
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
            UICamera.currentCamera = null;
            UICamera.currentTouch = null;
        }
    }
}
