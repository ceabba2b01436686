using UnityEngine;

internal sealed class MultiplayerLoadingScreen : MonoBehaviour
{
}
