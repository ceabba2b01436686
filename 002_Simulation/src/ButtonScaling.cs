/*
 * Tweens a target (this transform by default) to its starting scale times hover while pointed at,
 * and back when the pointer leaves.
 */
using UnityEngine;

internal class ButtonScaling : MonoBehaviour {
	public Transform tweenTarget;

	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);

	public float duration = 0.2f;

	Vector3 mScale;

	bool mStarted;

	void Start() {
		if (!mStarted) {
			mStarted = true;
			if (tweenTarget == null) {
				tweenTarget = transform;
			}
			mScale = tweenTarget.localScale;
		}
	}

	public void OnHover(bool isOver) {
		if (base.enabled) {
			// The starting scale is captured only once, even if OnHover arrives before Start.
			if (!mStarted) {
				Start();
			}
			TweenScale tweenScale = TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale);
			tweenScale.method = UITweener.Method.EaseInOut;
		}
	}
}
