using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class GarageBuildingTests
{
    const uint Cube = 1;
    bool _robotServed;
    // The player's part in the garage scene: each step runs in the frame it names.
    readonly Dictionary<int, Action> _steps = new Dictionary<int, Action>();

    // Points the mouse at a grid cell from the scene's camera and holds the mouse button for one frame.
    void Click(int frame, int button, Int3 cell)
    {
        _steps[frame] = () =>
        {
            Vector3 viewport = Camera.main.WorldToViewportPoint(GridConversion.IndexToWorldPosition(cell, Simulation.Hardware.Weapons.TargetType.Player));
            Input.SetMousePosition(new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f));
            Input.SetMouseButton(button, true);
        };
        _steps[frame + 1] = () => Input.SetMouseButton(button, false);
    }

    void Press(int frame, int buttonId)
    {
        _steps[frame] = () => Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), true);
        _steps[frame + 1] = () => Rewired.ReInput.players.GetPlayer(0).SetButton(ObfuscatedStrings.GetString(buttonId), false);
    }

    // The catalogue holds cube 1 (chassis), 2 (driving) and 3 (the plasma weapon); the player owns the first ones. The garage
    // loads robot 7 (empty unless the test serves its cubes); once it shows, before frame 1, the player opens the cube selector
    // with its key, clicks its chassis tab and cube 1's cell, and closes it with Escape (in the garage the selector's shortcut
    // mode, LibraryOnly, takes no other key).
    string Run(int frames, int owned = 1)
    {
        var cubes = new Dictionary<string, Hashtable>
        {
            { "1", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 100 }, { (byte)CubeDataParameterCode.ItemId, 4 } } },
            { "2", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 100 } } },
            { "3", new Hashtable { { (byte)CubeDataParameterCode.ItemLevel, 1 } } },
        };
        var inventory = new Dictionary<int, int>();
        for (int id = (int)Cube; id < Cube + owned; id++)
            inventory.Add(id, 10);
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, inventory } }, null);
        if (!_robotServed)
            ServeRobot();
        Press(-6, 1517086709);
        _steps[-4] = () => UnityEngine.Object.FindObjectOfType<Mothership.Inventory.CubeSelector>().transform.Find("Chassis").GetComponent<UIButton>().OnClick();
        _steps[-2] = () => UnityEngine.Object.FindObjectsOfType<SetCurrentCubeTypeCommand>().First(cell => cell.cube.ID == Cube).GetComponent<UIButton>().OnClick();
        Press(-1, 1517081059);
        int frame = -8;
        return TestHost.RunGarage(frames + 8, () =>
        {
            Action step;
            if (_steps.TryGetValue(++frame, out step))
                step();
            return false;
        });
    }

    [Fact]
    public void TheBuildInputPlacesTheSelectedCubeAtTheCellUnderTheCursor()
    {
        uint placed = 0;
        Click(3, 0, new Int3(10, 0, 10));
        _steps[5] = () => placed = TestHost.Build<CubeWorld>().GetCubeEntry(new Int3(10, 0, 10)).GetBlock().GetPersistentCubeData().cubeType.ID;
        string output = Run(6);
        Assert.True(placed == Cube, output);
    }

    // A cube placed by hand is the player's own, not a locked one: the robot may start.
    [Fact]
    public void AHandBuiltRobotPassesThePreGameCheck()
    {
        bool canStart = false;
        Click(3, 0, new Int3(10, 0, 10));
        _steps[5] = () => canStart = TestHost.Build<PreGameValidator>().CanStart();
        string output = Run(6);
        Assert.True(canStart, output);
    }

    [Fact]
    public void ThePlacementRulesRefuseACubeThatIsNotConnectedOrOutOfTheGrid()
    {
        int count = -1;
        Click(3, 0, new Int3(10, 0, 10));
        Click(5, 0, new Int3(20, 0, 20));
        Click(7, 0, new Int3(300, 0, 10));
        _steps[9] = () => count = TestHost.Build<CubeWorld>().GetActiveCount();
        string output = Run(10);
        Assert.True(count == 1, output);
    }

    [Fact]
    public void TheRemoveInputDestroysTheCubeUnderTheCursor()
    {
        int placed = -1, left = -1;
        Click(3, 0, new Int3(10, 0, 10));
        _steps[5] = () => placed = TestHost.Build<CubeWorld>().GetActiveCount();
        Click(6, 1, new Int3(10, 0, 10));
        _steps[8] = () => left = TestHost.Build<CubeWorld>().GetActiveCount();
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
        _steps[7] = () => angle = TestHost.Build<CubeWorld>().GetCubeObject(new Int3(10, 0, 10)).transform.rotation.eulerAngles.y;
        string output = Run(8);
        Assert.True(Mathf.Approximately(90f, Mathf.Round(angle)), output);
    }

    // Places the cube at a cell (unless it is loaded there), turns to paint mode, picks the palette's second colour and paints
    // the cube (frames 3 to 10).
    void PlaceAndPaint(bool place = true)
    {
        var palette = new byte[4 + 2 * 10];
        palette[0] = 2;
        palette[14] = 200;
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, palette } }, null);
        if (place)
            Click(3, 0, new Int3(10, 0, 10));
        Press(5, 1517080997);
        _steps[7] = () => Rewired.ReInput.players.GetPlayer(0).SetAxis(ObfuscatedStrings.GetString(1517080897), -1f);
        _steps[8] = () => Rewired.ReInput.players.GetPlayer(0).SetAxis(ObfuscatedStrings.GetString(1517080897), 0f);
        Click(9, 0, new Int3(10, 0, 10));
    }

    [Fact]
    public void InPaintModeThePickedColourPaintsTheCubeUnderTheCursor()
    {
        Block cube = null;
        PlaceAndPaint();
        _steps[11] = () => cube = TestHost.Build<CubeWorld>().GetCubeEntry(new Int3(10, 0, 10)).GetBlock();
        string output = Run(12);
        Assert.True(cube != null && cube.colourIndex == 1, output);
        Assert.Equal(200, ((Color32)cube.colour.GetPrimaryColor()).r);
    }

    // The garage loads robot 7 with one cube: the player paints it, turns back to build mode and removes it.
    [Fact]
    public void ALoadedCubeIsPaintedAndRemoved()
    {
        int colourIndex = -1, left = -1;
        ServeRobot(Cube);
        PlaceAndPaint(false);
        _steps[11] = () => colourIndex = TestHost.Build<CubeWorld>().GetCubeEntry(new Int3(10, 0, 10)).GetBlock().colourIndex;
        Press(12, 1517081022);
        Click(14, 1, new Int3(10, 0, 10));
        _steps[16] = () => left = TestHost.Build<CubeWorld>().GetActiveCount();
        string output = Run(17);
        Assert.True(colourIndex == 1, output);
        Assert.True(left == 0, output);
    }

    // The served power curve's maximum is 400 CPU and cube 1's CPU rating (the catalogue's item id) 4. The garage counts the
    // loaded robot's cube as in use, not the other nine owned, and the one placed on it: once its half-second tween has run,
    // the HUD's CPU gauge is filled to 8 / 400.
    [Fact]
    public void TheCpuGaugeShowsThePlacedCubesShareOfTheServedMaximum()
    {
        float filled = -1f;
        ServeRobot(Cube);
        GameServerStandIn.RegisterResponse(51, 0, new Dictionary<byte, object> { { 61, new Hashtable { { (byte)PowerCurveParameterCode.MaxPower, 400 } } } }, null);
        Click(3, 0, new Int3(10, 0, 10));
        _steps[40] = () => filled = UnityEngine.Object.FindObjectOfType<Mothership.GUI.HUDCPUPowerGauge>().CurrentCpuSlider.fillAmount;
        string output = Run(41);
        Assert.True(Mathf.Approximately(0.02f, filled), output);
    }

    [Fact]
    public void TheCubeSelectorScreenShowsTheScenesSelector()
    {
        bool active = false;
        Press(3, 1517086709);
        _steps[5] = () => active = TestHost.Build<CubeSelectorScreen>().IsActive() && UnityEngine.Object.FindObjectOfType<Mothership.Inventory.CubeSelector>() != null;
        string output = Run(6);
        Assert.True(active, output);
    }

    [Fact]
    public void InMirrorModeThePlacementAlsoPlacesTheMirroredCube()
    {
        bool mirrored = false;
        Press(3, 1517081046);
        Click(5, 0, new Int3(10, 0, 10));
        _steps[7] = () => mirrored = TestHost.Build<CubeWorld>().HasCube(new Int3(TestHost.Build<CubeWorld>().GetGridSize().x - 11, 0, 10)) && TestHost.Build<CubeWorld>().GetActiveCount() == 2;
        Press(8, 1517081046);
        string output = Run(10);
        Assert.True(mirrored, output);
    }

    // Cube 1 is a chassis, 2 drives, 3 is a weapon (CubeAssets); the player owns 1 and 2: the chassis tab lists 1, the driving tab 2.
    [Fact]
    public void TheSelectorListsTheOwnedCubesOfTheChosenCategory()
    {
        var listed = new List<uint>[] { new List<uint>(), new List<uint>() };
        Mothership.Inventory.CubeSelector selector = null;
        Press(3, 1517086709);
        _steps[5] = () => selector = TestHost.Build<Mothership.CubeSelectionPresenter>().GetCubeSelector(ScreenType.LibraryStandard);
        for (int tab = 0; tab < 2; tab++)
        {
            List<uint> cells = listed[tab];
            string category = tab == 0 ? "Chassis" : "Driving";
            _steps[6 + 3 * tab] = () => selector.transform.Find(category).GetComponent<UIButton>().OnClick();
            _steps[8 + 3 * tab] = () =>
            {
                foreach (SetCurrentCubeTypeCommand cell in selector.GetComponentsInChildren<SetCurrentCubeTypeCommand>())
                    cells.Add(cell.cube.ID);
            };
        }
        string output = Run(12, 2);
        Assert.True(listed[0].SequenceEqual(new[] { Cube }), output);
        Assert.Equal(new[] { 2u }, listed[1]);
    }

    // The garage loads robot 7, empty; the battle key opens the battle dialogue, which saves its cubes (op 41) and their
    // colours (op 32), one colour index a cube.
    [Fact]
    public void ThePaintedColourIsSavedWithTheRobot()
    {
        ServeRobot();
        GameServerStandIn.RegisterResponse(41, 0, new Dictionary<byte, object> { { 1, 0 } }, null);
        GameServerStandIn.RegisterResponse(32, 0, null, null);
        PlaceAndPaint();
        Press(11, 1517086637);
        OperationRequest colours = null;
        _steps[15] = () => colours = GameServerStandIn.ReceivedRequests(GameServerStandIn.AnyApplication).LastOrDefault(r => r.OperationCode == 32);
        string output = Run(16);
        Assert.True(colours != null && (int)colours.Parameters[31] == 7, output);
        Assert.Equal(new byte[] { 1 }, (byte[])colours.Parameters[33]);
    }

    // Opening the battle dialogue saves the robot built by hand (op 41): the server's INSUFFICIENT_CPU answer shows the CPU
    // dialogue; a valid robot's answer shows none and the dialogue's battle button is enabled.
    [Fact]
    public void ARobotOverTheCpuLimitIsRefusedWhenTheBattleDialogueOpensAndAValidOnePasses()
    {
        Assert.True(OpenBattleDialogue(Mothership.ValidationErrorCode.INSUFFICIENT_CPU).refused);
        Assert.Equal((false, true), OpenBattleDialogue(Mothership.ValidationErrorCode.SUCCESS));
    }

    (bool refused, bool battleEnabled) OpenBattleDialogue(Mothership.ValidationErrorCode answer)
    {
        _steps.Clear();
        ServeRobot();
        GameServerStandIn.RegisterResponse(41, 0, new Dictionary<byte, object> { { 1, (int)answer } }, null);
        GameServerStandIn.RegisterResponse(32, 0, null, null);
        Click(3, 0, new Int3(10, 0, 10));
        Press(5, 1517086637);
        bool refused = false, battleEnabled = false;
        _steps[8] = () =>
        {
            string title = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517031182));
            refused = UnityEngine.Object.FindObjectsOfType<GenericErrorDialogue>().Any(d => d.graphicHolder.activeSelf && d.title.text == title);
            battleEnabled = UnityEngine.Object.FindObjectOfType<Mothership.EnterPlanetDialogue>().battleOnlineButton.isEnabled;
        };
        Run(9);
        return (refused, battleEnabled);
    }

    // The garage's slots hold robot 7, selected, which the robot request answers for its id or for none (-1), and no other
    // robot: the cubes of the given types, in a row from cell (10, 0, 10).
    void ServeRobot(params uint[] cubeTypes)
    {
        _robotServed = true;
        GarageRobotTests.ServeRobot(7, new int[0], cubeTypes);
    }

    // Test-drive's trigger stops (README, "Jobs that stop"): no key raises InputDispatcher's test-mode request, so the test
    // shows the test-mode screen by hand. With a robot of one cube the screen's check passes, the switch to the
    // single-player world loads the test map's scene, whose root builds the garage's robot for the player.
    [Fact]
    public void TheTestModeScreenWithAValidRobotLoadsTheTestSceneWithTheGaragesRobot()
    {
        int built = -1;
        ServeRobot(Cube);
        GameServerStandIn.RegisterResponse(129, 0, new Dictionary<byte, object> { { 149, false } }, null);
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, new byte[] { 1, 0, 0, 0, 255, 255, 255, 0, 0, 0, 0, 0, 0, 0 } } }, null);
        GameServerStandIn.RegisterResponse(118, 0, new Dictionary<byte, object> { { 138, new int[0] } }, null);
        _steps[1] = () => UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("Player"));
        _steps[5] = () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.TestMode);
        _steps[14] = () =>
        {
            object root = TestHost.Field(UnityEngine.Object.FindObjectOfType<UnityContext<GameInstaller2>>(), "_applicationRoot");
            MachineState robot = ((GameInstaller2)root).GetContainer().Build<PlayerRosterBuilder>().GetPlayer("player");
            built = robot.Root.GetComponentsInChildren<CubeInstance>(true).Length;
        };
        string output = Run(15);
        Assert.True(built == 1, output);
    }

    // The garage loads robot 7 with one cube: clicking it aims at its top face, and the next cube goes on top of it and joins
    // the robot.
    [Fact]
    public void TheBuildInputOnALoadedCubePlacesTheNextCubeOnItsFace()
    {
        bool stacked = false;
        ServeRobot(Cube);
        Click(16, 0, new Int3(10, 0, 10));
        _steps[18] = () => stacked = TestHost.Build<CubeWorld>().HasCube(new Int3(10, 1, 10)) && TestHost.Build<CubeWorld>().GetActiveCount() == 2
            && !TestHost.Build<StructureConnectivity>().HasMultipleGroups();
        string output = Run(19);
        Assert.True(stacked, output);
    }
}
