// The battle canvas's HUD beside the minimap: the local machine's health bar, the ping selector with a button a ping type,
// and the ping prefabs by type (each a map ping with its label), built by name where the player pings, and the indicator
// of another player's ping (a hidden child a ping type, its third child the arrow), built by name where a served ping comes.
using Simulation;
using UnityEngine;
using static SceneObjects;

public static partial class BattleScene
{
    static void Hud(GameObject uiRoot)
    {
        LocalPlayerHealthBarView healthBar = Widget<LocalPlayerHealthBarView>(uiRoot, "HealthBar");
        healthBar.healthBar = healthBar.gameObject.AddComponent<UISlider>();
        PingSelectorView selector = Widget<PingSelectorView>(uiRoot, "PingSelector");
        selector.pingSelector = Child(selector.gameObject, "PingWheel");
        selector.pingSelector.SetActive(false);
        selector.progressBar = Widget<UISlider>(selector.gameObject, "ProgressBar");
        cgd pings = selector.gameObject.AddComponent<cgd>();
        selector.pingButtons = new UIButton[3];
        pings.pingPrefabs = new GameObject[3];
        GameObject indicator = Prefab(ObfuscatedStrings.GetString(1517134585));
        foreach (PingType pingType in new[] { PingType.MOVE_HERE, PingType.GOING_HERE, PingType.DANGER })
        {
            selector.pingButtons[(int)pingType] = Widget<UIButton>(selector.pingSelector, pingType + "Button");
            GameObject ping = Prefab("MapPing" + pingType);
            Widget<UILabel>(ping, "Label");
            ping.AddComponent<MapPingComponent>();
            pings.pingPrefabs[(int)pingType] = ping;
            GameObject shown = Child(indicator, pingType + "Indicator");
            Children(shown, "Part", 3);
            shown.SetActive(false);
        }
    }
}
