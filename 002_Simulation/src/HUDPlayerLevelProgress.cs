/*
 * Drives a progress slider from the injected IDamageReceiver, which delivers new values both
 * through updatedValue and through a turn-changed subscription.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class HUDPlayerLevelProgress : MonoBehaviour
{
    public UISlider playerLevelProgressBar;

    [Inject]
    public IDamageReceiver playerLevelAdvancementController { private get; set; }

    void Start()
    {
        playerLevelAdvancementController.updatedValue += UpdatePlayerLevelProgress;
        playerLevelAdvancementController.SubscribeTurnChanged(UpdatePlayerLevelProgress);
    }

    void UpdatePlayerLevelProgress(float a)
    {
        // The value is passed to the slider unchanged, with no scaling.
        playerLevelProgressBar.value = a;
    }
}
