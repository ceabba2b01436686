using UnityEngine;

internal sealed class InterfaceBlurEffect : MonoBehaviour
{
    public void EnableEffects(bool enable)
    {
        enabled = enable;
    }
}
