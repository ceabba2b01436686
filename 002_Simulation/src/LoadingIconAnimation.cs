/*
 * Loops the object's default clip and resumes it from where it stopped when the object is
 * re-enabled.
 */
using UnityEngine;

public class LoadingIconAnimation : MonoBehaviour
{
	private void Awake()
	{
		this._animation = base.gameObject.GetComponent<Animation>();
		this._animation.wrapMode = WrapMode.Loop;
	}

	private void OnEnable()
	{
		this._animation.Play();
		// Play starts the clip over, so the time saved by Update is restored afterwards. A clip
		// must be assigned.
		this._state = this._animation[this._animation.clip.name];
		this._state.time = this._lastTime;
	}

	private void Update()
	{
		this._lastTime = this._state.time;
	}

	private Animation _animation;

	private float _lastTime;

	private AnimationState _state;
}
