// Stand-in for NGUI's UIPanel.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public static List<UIPanel> list = new List<UIPanel>();

    private float mAlpha = 1f;

    private int mDepth;

    private Vector4 mClipRange = Vector4.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector4 finalClipRegion
    {
        get { return mClipRange; }
    }

    public bool hasClipping
    {
        get { return mClipRange.z > 0f && mClipRange.w > 0f; }
    }

    public bool IsVisible(Vector3 worldPos)
    {
        if (mAlpha < 0.001f)
        {
            return false;
        }
        if (!hasClipping)
        {
            return true;
        }
        Vector3 local = transform.InverseTransformPoint(worldPos);
        return Mathf.Abs(local.x - mClipRange.x) <= mClipRange.z * 0.5f && Mathf.Abs(local.y - mClipRange.y) <= mClipRange.w * 0.5f;
    }

    private void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
