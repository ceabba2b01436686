// Stand-in for NGUI's UITweener.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public static UITweener current;

    public Method method = Method.Linear;

    public float duration = 1f;

    public float delay;

    public bool ignoreTimeScale = true;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private float mDelayLeft;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDelayLeft = comp.delay;
        comp.enabled = true;
        return comp;
    }

    public void Sample(float factor, bool isFinished)
    {
        float t = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                t = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - t));
                break;
            case Method.EaseOut:
                t = Mathf.Sin(0.5f * Mathf.PI * t);
                break;
            case Method.EaseInOut:
                t = t - Mathf.Sin(t * 2f * Mathf.PI) / (2f * Mathf.PI);
                break;
        }
        OnUpdate(t, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
        bool finished = mFactor >= 1f;
        Sample(mFactor, finished);
        if (finished)
        {
            enabled = false;
            UITweener previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onFinished);
            }
            finally
            {
                current = previous;
            }
        }
    }
}
