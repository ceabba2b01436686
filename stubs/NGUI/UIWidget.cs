// Stand-in for NGUI's UIWidget.
using UnityEngine;

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;

    protected int mWidth = 100;

    protected int mHeight = 100;

    protected int mDepth;

    protected bool mIsVisibleByAlpha = true;

    protected bool mIsVisibleByPanel = true;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f && mIsVisibleByAlpha && mIsVisibleByPanel; }
    }

    public bool UpdateVisibility(bool visibleByAlpha, bool visibleByPanel)
    {
        if (mIsVisibleByAlpha == visibleByAlpha && mIsVisibleByPanel == visibleByPanel)
        {
            return false;
        }
        mIsVisibleByAlpha = visibleByAlpha;
        mIsVisibleByPanel = visibleByPanel;
        return true;
    }

    public Vector3[] worldCorners
    {
        get
        {
            float x = mWidth * 0.5f;
            float y = mHeight * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(-x, -y, 0f),
                t.TransformPoint(-x, y, 0f),
                t.TransformPoint(x, y, 0f),
                t.TransformPoint(x, -y, 0f)
            };
        }
    }

    public Vector3 worldCenter
    {
        get { return transform.TransformPoint(0f, 0f, 0f); }
    }
}
