using System;

internal class UIInputWithFocusEvents : UIInput
{
    public event Action OnInputGetFocus;

    public event Action OnInputLoseFocus;

    private bool _hadFocus;

    private void Update()
    {
        bool hasFocus = isSelected;
        if (hasFocus == _hadFocus)
        {
            return;
        }
        _hadFocus = hasFocus;
        if (hasFocus)
        {
            if (OnInputGetFocus != null)
            {
                OnInputGetFocus();
            }
        }
        else if (OnInputLoseFocus != null)
        {
            OnInputLoseFocus();
        }
    }
}
