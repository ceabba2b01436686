// The battle stats screen that the practice roots build by name: the players' grid, the OK button, and the row
// template with its background, the name and clan labels, one label for each in-game stat and the add-friend button.
using System;
using UnityEngine;
using static SceneObjects;

public static partial class BattleScene
{
    static void RegisterStatsPrefab()
    {
        BattleStatsPlayerLayout layout = Prefab(ObfuscatedStrings.GetString(1517133965)).AddComponent<BattleStatsPlayerLayout>();
        layout.playerGrid = Child(layout.gameObject, "PlayerGrid").transform;
        layout.okButton = Button(layout.gameObject, "OKButton", layout.OnOKClicked);
        layout.playerWidgetTemplate = Child(layout.gameObject, "PlayerRow");
        layout.playerWidgetTemplate.AddComponent<UISprite>();
        Widget<UILabel>(layout.playerWidgetTemplate, "PlayerName");
        Widget<UILabel>(layout.playerWidgetTemplate, "ClanName");
        foreach (InGameStatId stat in Enum.GetValues(typeof(InGameStatId)))
            Widget<UILabel>(layout.playerWidgetTemplate, stat.ToString());
        Widget<UIButton>(layout.playerWidgetTemplate, "AddFriendButton");
        layout.playerWidgetTemplate.SetActive(false);
    }
}
