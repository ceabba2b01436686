using UnityEngine;

internal sealed class CurableLocalPlayer : MonoBehaviour
{
}
