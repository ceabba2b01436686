using UnityEngine;

internal interface ITeslaBladesComponent
{
    GameObject teslaBladesParentGameObject { get; }
}
