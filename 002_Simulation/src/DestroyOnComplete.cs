/*
 * When the animator leaves the state this behaviour is attached to, it destroys the whole
 * GameObject that owns that Animator.
 */
using UnityEngine;

/// <summary>
/// This runs on every exit from the state, so any transition out of it removes the object.
/// </summary>
public class DestroyOnComplete : StateMachineBehaviour
{
    // StateMachineBehaviour does not have Awake() or Update() functions
    // but you can override other Unity callbacks, for example OnStateExit().
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Since StateMachineBehaviour can't link to the GameObject it's attached to right now
        // we can use the animator to do so
        GameObject.Destroy(animator.gameObject);
    }
}
