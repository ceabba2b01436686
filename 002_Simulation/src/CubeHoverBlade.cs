using UnityEngine;

internal sealed class CubeHoverBlade : MonoBehaviour
{
    public CubeInput cubeInput;
    public BotTeleportAway manager;
}
