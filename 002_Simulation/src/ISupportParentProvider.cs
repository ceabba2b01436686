using UnityEngine;

interface ISupportParentProvider
{
    GameObject supportParent { get; }
}
