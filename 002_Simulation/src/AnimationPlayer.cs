/*
 * Plays a named clip on this object's Animation component.
 */
using UnityEngine;

internal class AnimationPlayer : MonoBehaviour
{
	private Animation _animation;

	// Use this for initialization
		
	void Start () {
		_animation = GetComponent<Animation>();
	}
	
	public void Play (string anim)
	{
		// Fetched again so Play works even if it is called before Start.
		_animation = GetComponent<Animation>();
		_animation.Play(anim);
	}
}
