// Stand-in for NGUI's UIButtonColor.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    public GameObject tweenTarget;

    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);

    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);

    public Color disabledColor = Color.grey;

    private Color mDefaultColor = Color.white;

    protected State mState = State.Normal;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget widget = target.GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        switch (state)
        {
            case State.Hover:
                widget.color = hover;
                break;
            case State.Pressed:
                widget.color = pressed;
                break;
            case State.Disabled:
                widget.color = disabledColor;
                break;
            default:
                widget.color = mDefaultColor;
                break;
        }
    }
}
