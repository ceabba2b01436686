// A battle scene: the context that starts the battle root named, the multiplayer loading screen that the lobby
// loading finds, the pause menu, the camera the radar's minimap turns with, and the battle's UI canvas with the minimap.
using System;
using UnityEngine;
using static SceneObjects;

public static partial class BattleScene
{
    public static void Load(string name, Type context)
    {
        GameObject loadingScreen = Root("MultiplayerLoadingScreen");
        loadingScreen.SetActive(false);
        loadingScreen.AddComponent<MultiplayerLoadingScreen>();
        loadingScreen.AddComponent<LobbyProgressBar>().progressBar = Widget<UIProgressBar>(loadingScreen, "ProgressBar");
        LobbyPlayerListViewSimulation playerList = loadingScreen.AddComponent<LobbyPlayerListViewSimulation>();
        playerList.myTeam = TeamList(loadingScreen, "MyTeam");
        playerList.enemyTeam = TeamList(loadingScreen, "EnemyTeam");
        loadingScreen.SetActive(true);
        GameObject root = Root(name);
        PauseMenu(root);
        SpawnPoints(root);
        Widget<SimulationCamera>(root, "SimulationCamera");
        if (name == "GameInstaller2")
            Widget<SimulationTutorialScreen>(root, "SimulationTutorialScreen").HideScreen();
        root.AddComponent(context);
    }

    // The pause menu under the context, hidden until Escape opens it, with the button that leaves the battle.
    static void PauseMenu(GameObject context)
    {
        PauseMenuWidgetSimulation widget = Widget<PauseMenuWidgetSimulation>(context, "PauseMenu");
        widget.menuPanel = Child(widget.gameObject, "MenuPanel");
        widget.closeButton = Child(widget.menuPanel, "CloseButton");
        widget.confirmQuitDialog = Child(widget.gameObject, "ConfirmQuitDialog");
        UIGenericButtonBroadcaster quit = Widget<UIGenericButtonBroadcaster>(widget.menuPanel, "QuitButton");
        quit.listener = widget.transform;
        quit.buttonType = ButtonType.Confirm;
        widget.Hide();
    }

    static LobbyTeamListView TeamList(GameObject parent, string name)
    {
        LobbyTeamListView teamList = Widget<LobbyTeamListView>(parent, name);
        teamList.rowTemplate = Child(teamList.gameObject, "Row");
        Widget<UILabel>(teamList.rowTemplate, "PlayerName");
        Widget<UILabel>(teamList.rowTemplate, "RobotName");
        teamList.rowTemplate.SetActive(false);
        return teamList;
    }

    // The battle's UI canvas, whose first child is the root its HUD goes under, holding the minimap.
    public static void RegisterPrefabs()
    {
        GameObject canvas = Prefab(ObfuscatedStrings.GetString(1517030249));
        Add<MinimapView2>(Child(canvas, "UI Root"), MinimapCorners).gameObject.AddComponent<MinimapView>();
        Hud(canvas.transform.GetChild(0).gameObject);
        RegisterModePrefabs();
    }
}
