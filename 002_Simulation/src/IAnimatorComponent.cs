using UnityEngine;

internal interface IAnimatorComponent
{
    Animator GetAnimator();
}
