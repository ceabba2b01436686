using UnityEngine;

internal interface IAnimatorComponent
{
    Animator __n617f921d94b9c9d5b3301ccf();
}
