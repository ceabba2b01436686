/*
 * Writes each player level that GameStateService reports through SubscribeIdChanged into a label.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class HUDPlayerLevelUpdater : MonoBehaviour
{
    public UILabel playerLevelValueLabel;

    [Inject]
    public GameStateService playerLevel { private get; set; }

    void Start()
    {
        playerLevel.AddChangedListener(OnPlayerLevelUpdate);
    }

    void OnDestroy()
    {
        playerLevel.RemoveChangedListener(OnPlayerLevelUpdate);
    }

    void OnPlayerLevelUpdate(uint a)
    {
        // uint.ToString gives plain decimal digits; for example, 12 shows as "12".
        playerLevelValueLabel.text = a.ToString();
    }
}
