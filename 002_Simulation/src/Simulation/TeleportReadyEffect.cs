/*
 * Exposes one animator boolean parameter as an IToggle, so callers show or hide the teleport-ready
 * animation by setting it.
 */
using UnityEngine;

namespace Simulation
{
internal sealed class TeleportReadyEffect : MonoBehaviour, IToggle
{
    [SerializeField]
    internal Animator animator;
    
    bool IToggle.IsEnabled()
    {
        return this.animator.GetBool(ObfuscatedStrings.GetString(1517136243));
    }
    
    void IToggle.SetEnabled(bool a)
    {
        this.animator.SetBool(ObfuscatedStrings.GetString(1517136243), a);
    }
    
}
}
