/*
 * Copies control input from the nearest CubeVisual above the block into cached values, which the
 * block reads through boolean properties. A coroutine started in Awake refreshes the cache once
 * per frame. Until a wrapper is found every input reads as idle, and the direction toggles invert
 * the forward and turning axes before the properties see them.
 */
using System.Collections;
using UnityEngine;

internal sealed class CubeInput : MonoBehaviour
{
    private float _forward;
    private float _right;
    private float _up;
    private bool _fire;
    private bool _fire2;
    private bool _pulseAR;
    private bool _lightToggle;
    private bool _toggleForwardInput;
    private bool _toggleTurningInput;
    private bool _strafeLeft;
    private bool _strafeRight;

    public CubeVisual inputWrapper;
    private Transform T;
    public bool Forward { get { return _forward > 0f; } }

    public bool Back { get { return _forward < 0f; } }

    public bool Right { get { return _right > 0f; } }

    public bool Left { get { return _right < 0f; } }

    public bool Up { get { return _up > 0f; } }

    public bool Down { get { return _up < 0f; } }

    public bool Fire { get { return _fire; } }

    public bool Fire2 { get { return _fire2; } }

    public bool LightToggle { get { return _lightToggle; } }

    public bool PulseAR { get { return _pulseAR; } }

    public bool ToggleForwardInput { get { return _toggleForwardInput; } }

    public bool ToggleTurningInput { get { return _toggleTurningInput; } }

    public bool StrafeLeft { get { return _strafeLeft; } }

    public bool StrafeRight { get { return _strafeRight; } }

    private void Awake()
    {
        T = transform;
        TaskRunner.Instance.Run(UpdateInput);
    }

    private void FindInputWrapper()
    {
        if (T != null)
        {
            // The search starts at the parent, not this object, and stops after the first level
            // that holds a CubeVisual; if one level holds several, the last one wins.
            for (Transform t = T.parent; t != null && inputWrapper == null; t = t.parent)
            {
                MonoBehaviour[] list = t.GetComponents<MonoBehaviour>();
                foreach (MonoBehaviour item in list)
                {
                    if (item is CubeVisual)
                    {
                        inputWrapper = item as CubeVisual;
                    }
                }
            }
        }
    }
    IEnumerator UpdateInput()
	{
		// Once the object is destroyed, Unity's equality makes the cached transform compare equal
		// to null, which ends the loop.
		while (T != null)
		{
			if (inputWrapper == null) 
			{
				// Retried every frame, with the inputs kept zeroed so nothing moves or fires
				// meanwhile.
				FindInputWrapper ();
				_forward = 0f;
				_right = 0f;
				_up = 0f;
				_fire = false;
				_fire2 = false;
				_pulseAR = false;
				_lightToggle = false;
                _strafeLeft = false;
                _strafeRight = false;
			} 
			else 
			{
				_forward = inputWrapper.forwardAxis;
				_right = inputWrapper.horizontalAxis;
				// A forward axis of 0.7 with the forward toggle on becomes -0.7, so Back is true
				// and Forward false.
				if (_toggleForwardInput)
				{
					_forward *= -1;
				}
				if (_toggleTurningInput)
				{
					_right *= -1;
				}
				// Upward wins if both vertical flags are set.
				if (inputWrapper.moveUpwards) 
				{
					_up = 1f;
				}
				else if (inputWrapper.moveDown) 
				{
					_up = -1;
				} 
				else 
				{
					_up = 0f;
				}
				// The small threshold stops tiny analog trigger values from counting as a press.
				_fire = inputWrapper.fire1 > 0.001f;
				_fire2 = inputWrapper.fire2 > 0.001f;
				_pulseAR = inputWrapper.pulseAR;
				_lightToggle = inputWrapper.toggleLight;
                _strafeLeft = inputWrapper.strafeLeft;
                _strafeRight = inputWrapper.strafeRight;
            }

			yield return null; //wait a frame
		}

		yield break;
	}

	public void Reset()
	{
		_toggleForwardInput = false;
		_toggleTurningInput = false;
	}

	/// <summary>
	/// Each set flag flips its toggle, so two calls with the same flag restore the original
	/// direction. Reset clears both.
	/// </summary>
	public void ToggleDirection(bool toggleForward, bool toggleTurning)
	{
		if (toggleForward == true)
		{
			_toggleForwardInput = !_toggleForwardInput;
		}

		if (toggleTurning == true)
		{
			_toggleTurningInput = !_toggleTurningInput;
		}
	}

    /// <summary>
    /// Clearing the wrapper's flag as well stops the next frame from reading the pulse back. The
    /// wrapper must already have been found, since it is used directly.
    /// </summary>
    public void ClearPulseAR()
    {
        inputWrapper.pulseAR = false;
        _pulseAR = false;
    }
}
