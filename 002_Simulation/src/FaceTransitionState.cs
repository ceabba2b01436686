/*
 * Per-object state for a transition between cube faces. Public fields hold position, scale and
 * motion values, while the current face and a timeout timer sit behind methods. SetFace also
 * caches whether the face is Front or Back, and the timer is measured against Unity's Time.time.
 */
using UnityEngine;

internal sealed class FaceTransitionState
{
    public bool rotated;
    public float startValue;
    public float elapsed;
    public bool isLocked;
    public bool rotationIsValid;
    public bool isPaused;
    public Vector3 position = Vector3.zero;
    public float scale = 1.0f;
    public Vector3 prevForward = Vector3.zero;
    public Vector3 prevPosition = Vector3.zero;
    public Vector3 targetPosition = Vector3.zero;
    public Vector3 offset = Vector3.zero;
    private CubeFace prevFace;
    private bool timeoutDelayActive;
    private float timeoutDelayStartTime;
    private float timeoutDelayTime;
    private bool withinRange;

    public FaceTransitionState(Transform transform, float timeoutDelayTime)
    {
        prevPosition = transform.position;
        this.timeoutDelayTime = timeoutDelayTime;
    }

    public bool IsFrontOrBack()
    {
        return withinRange;
    }

    private void SetWithinRange(bool value)
    {
        withinRange = value;
    }

    public CubeFace GetFace()
    {
        return prevFace;
    }

    public void SetFace(CubeFace face)
    {
        prevFace = face;
        // withinRange is only updated here, so IsFrontOrBack reflects the last face set and is
        // false before any SetFace.
        SetWithinRange(prevFace == CubeFace.Front || prevFace == CubeFace.Back);
    }

    public bool IsTimerRunning()
    {
        return timeoutDelayActive;
    }

    public void SetTimerRunning(bool value)
    {
        // The start time is recorded only on a change from stopped to running, so calling this
        // again while the timer runs does not restart it. Stopping keeps the old start time, which
        // HasTimerExpired ignores while the timer is inactive.
        if (value && !timeoutDelayActive)
        {
            timeoutDelayStartTime = Time.time;
        }

        timeoutDelayActive = value;
    }

    public bool HasTimerExpired()
    {
        // The comparison is strict. With a delay of 2 and a start at 10, this becomes true only
        // once Time.time passes 12.
        return timeoutDelayActive && Time.time - timeoutDelayStartTime > timeoutDelayTime;
    }
}
