using UnityEngine;

internal interface IForwardTransformComponent
{
    Transform __n47df38330f428eb6450d93d4();
}
