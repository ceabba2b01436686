using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;
using Xunit;
using static TestHost;

public class GarageBuildingTests
{
    // Plays the player's part in the garage scene: each step runs in the Update of the frame it names.
    sealed class Player
    {
        public readonly Dictionary<int, Action> steps = new Dictionary<int, Action>();
    }

    const uint Cube = 1;
    readonly Player _player = new Player();

    static T Get<T>() where T : class => Build<T>();

    // Points the mouse at a grid cell from the scene's camera and holds the mouse button for one frame.
    void Click(int frame, int button, Int3 cell)
    {
        _player.steps[frame] = () =>
        {
            Vector3 viewport = Camera.main.WorldToViewportPoint(GridConversion.IndexToWorldPosition(cell, Simulation.Hardware.Weapons.TargetType.Player));
            Input.SetMousePosition(new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f));
            Input.SetMouseButton(button, true);
        };
        _player.steps[frame + 1] = () => Input.SetMouseButton(button, false);
    }

    void Press(int frame, int buttonId)
    {
        _player.steps[frame] = () => Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), true);
        _player.steps[frame + 1] = () => Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), false);
    }

    // The catalogue holds one cube, with its blank prefab; the player has picked it.
    string Run(int frames)
    {
        var cubes = new Dictionary<string, Hashtable> { { Cube.ToString(), new Hashtable { { "itemWidth", 100 } } } };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { (int)Cube, 10 } } } }, null);
        var prefab = new GameObject(Cube.ToString());
        prefab.AddComponent<CubeInstance>().editorCube = new GameObject("EditorCube");
        Resources.Register(prefab.name, prefab);
        _player.steps[2] = () => Get<ColorSelectionModel>().SetCubeType(new CubeTypeID(Cube));
        var steps = new Func<bool>[frames];
        for (int frame = 1; frame <= frames; frame++)
        {
            Action step;
            _player.steps.TryGetValue(frame, out step);
            steps[frame - 1] = () => { step?.Invoke(); return true; };
        }
        try
        {
            return TestHost.RunGarage(frames, steps);
        }
        finally
        {
            Resources.ClearRegistered();
        }
    }

    [Fact]
    public void TheBuildInputPlacesTheSelectedCubeAtTheCellUnderTheCursor()
    {
        uint placed = 0;
        Click(3, 0, new Int3(10, 0, 10));
        _player.steps[5] = () => placed = Get<CubeWorld>().GetCubeEntry(new Int3(10, 0, 10)).GetBlock().GetPersistentCubeData().cubeType.ID;
        string output = Run(6);
        Assert.True(placed == Cube, output);
    }

    [Fact]
    public void ThePlacementRulesRefuseACubeThatIsNotConnectedOrOutOfTheGrid()
    {
        int count = -1;
        Click(3, 0, new Int3(10, 0, 10));
        Click(5, 0, new Int3(20, 0, 20));
        Click(7, 0, new Int3(300, 0, 10));
        _player.steps[9] = () => count = Get<CubeWorld>().GetActiveCount();
        string output = Run(10);
        Assert.True(count == 1, output);
    }

    [Fact]
    public void TheRemoveInputDestroysTheCubeUnderTheCursor()
    {
        int placed = -1, left = -1;
        Click(3, 0, new Int3(10, 0, 10));
        _player.steps[5] = () => placed = Get<CubeWorld>().GetActiveCount();
        Click(6, 1, new Int3(10, 0, 10));
        _player.steps[8] = () => left = Get<CubeWorld>().GetActiveCount();
        string output = Run(9);
        Assert.True(placed == 1, output);
        Assert.Equal(0, left);
    }

    [Fact]
    public void TheRotateInputTurnsTheNextPlacement()
    {
        float angle = -1f;
        Press(3, 1517080897);
        Click(5, 0, new Int3(10, 0, 10));
        _player.steps[7] = () => angle = Get<CubeWorld>().GetCubeObject(new Int3(10, 0, 10)).transform.rotation.eulerAngles.y;
        string output = Run(8);
        Assert.True(Mathf.Approximately(90f, Mathf.Round(angle)), output);
    }

    [Fact]
    public void InPaintModeThePickedColourPaintsTheCubeUnderTheCursor()
    {
        var palette = new byte[4 + 2 * 10];
        palette[0] = 2;
        palette[14] = 200;
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, palette } }, null);
        Block cube = null;
        Click(3, 0, new Int3(10, 0, 10));
        Press(5, 1517080997);
        _player.steps[7] = () => Rewired.ReInput.players.GetPlayer(0).SetAxis(ObfuscatedStrings.GetString(1517080897), -1f);
        _player.steps[8] = () => Rewired.ReInput.players.GetPlayer(0).SetAxis(ObfuscatedStrings.GetString(1517080897), 0f);
        Click(9, 0, new Int3(10, 0, 10));
        _player.steps[11] = () => cube = Get<CubeWorld>().GetCubeEntry(new Int3(10, 0, 10)).GetBlock();
        string output = Run(12);
        GameStaticState.MatchmakingState = null;
        Assert.True(cube != null && cube.colorIndex == 1, output);
        Assert.Equal(200, ((Color32)cube.colour.GetPrimaryColor()).r);
    }

    [Fact]
    public void TheCubeSelectorScreenShowsTheScenesSelector()
    {
        bool active = false;
        _player.steps[3] = () => Get<GameSessionState>().ShowScreen(GuiScreens.CubeSelector);
        _player.steps[4] = () => active = Get<CubeSelectorScreen>().IsActive() && UnityEngine.Object.FindObjectOfType<Mothership.Inventory.CubeSelector>() != null;
        string output = Run(5);
        Assert.True(active, output);
    }

    [Fact]
    public void InMirrorModeThePlacementAlsoPlacesTheMirroredCube()
    {
        bool mirrored = false;
        Press(3, 1517081046);
        Click(5, 0, new Int3(10, 0, 10));
        _player.steps[7] = () => mirrored = Get<CubeWorld>().HasCube(new Int3(Get<CubeWorld>().GetGridSize().x - 11, 0, 10)) && Get<CubeWorld>().GetActiveCount() == 2;
        Press(8, 1517081046);
        string output = Run(10);
        Assert.True(mirrored, output);
    }
}
