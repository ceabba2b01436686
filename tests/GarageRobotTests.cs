using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;
using Xunit;

public class GarageRobotTests : IDisposable
{
    // A scene object the garage's context injects, as it injects the scene's views.
    sealed class Probe : MonoBehaviour
    {
        [Inject] internal ConfigProvider Cubes { get; set; }
        [Inject] internal CubeWorld Grid { get; set; }
        [Inject] internal MachineLoadController Loader { get; set; }
        [Inject] internal WeaponOrderManager WeaponOrder { get; set; }
        [Inject] internal ProfileStore Garage { get; set; }
        [Inject] internal GameSessionState Screens { get; set; }
    }

    GameObject _context;
    readonly StringWriter _output;

    public GarageRobotTests()
    {
        _output = TestHost.Start();
    }

    public void Dispose()
    {
        if (_context != null)
            UnityEngine.Object.Destroy(_context);
        EngineLoop.RunFrame();
        TestHost.Stop();
    }

    Probe StartGarage(int frames)
    {
        Program.StartHost();
        _context = SceneObjects.Root("EditorContext");
        GarageScene.LoadObjects(_context);
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        probe.transform.SetParent(_context.transform);
        _context.AddComponent(Program.FindBehaviour("EditorContext"));
        for (int frame = 0; frame < frames; frame++)
            EngineLoop.RunFrame();
        return probe;
    }

    static void ServeCatalogue()
    {
        var cubes = new Dictionary<string, Hashtable>
        {
            { "1", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 100 } } },
            { "2", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 200 } } },
            { "5", new Hashtable { { (byte)CubeDataParameterCode.ItemLevel, 1 } } },
        };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 1, 10 }, { 2, 4 } } } }, null);
    }

    // The robot's bytes as MachineModel reads them: a count, then each cube's type, position, face and rotation.
    static byte[] RobotBytes(params uint[] cubeTypes)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(cubeTypes.Length);
        for (int i = 0; i < cubeTypes.Length; i++)
        {
            writer.Write(cubeTypes[i]);
            writer.Write(new byte[] { (byte)(10 + i), 0, 10, 0, 0 });
        }
        return stream.ToArray();
    }

    // The garage's slots hold the robot, selected; the robot request answers it for its id, or for none (-1, the request
    // sent before the slots are loaded), and no other robot.
    internal static void ServeRobot(uint robotId, int[] weaponOrder, params uint[] cubeTypes)
    {
        var slots = new Dictionary<int, Hashtable> { { (int)robotId, Slot("Robot", ControlType.KeyboardControl, false) } };
        GameServerStandIn.RegisterResponse(40, 0, new Dictionary<byte, object> { { 44, slots }, { 43, (int)robotId }, { 58, new object[0] } }, null);
        GameServerStandIn.RegisterHandler(43, request => !new[] { -1, (int)robotId }.Contains((int)request.Parameters[45]) ? new OperationResponse { ReturnCode = -1 } : new OperationResponse
        {
            Parameters = new Dictionary<byte, object>
            {
                { 45, (int)robotId }, { 49, RobotBytes(cubeTypes) }, { 51, 0 }, { 52, weaponOrder }, { 56, new int[0] }, { 59, 1 }, { 60, true }
            }
        });
    }

    internal static Hashtable Slot(string name, ControlType controlType, bool verticalStrafing)
    {
        return new Hashtable
        {
            { ObfuscatedStrings.GetString(1517074114), name },
            { ObfuscatedStrings.GetString(1517127462), 1 },
            { ObfuscatedStrings.GetString(1517127433), new Dictionary<string, int>() },
            { ObfuscatedStrings.GetString(1517127417), new int[0] },
            { ObfuscatedStrings.GetString(1517127300), (int)controlType },
            { ObfuscatedStrings.GetString(1517127281), verticalStrafing },
        };
    }

    // Two garage slots, robot 7 selected; robot 7 has three cubes, robot 8 one; the robot request answers robot 7 also for
    // no id (-1, before the slots load), and no other robot.
    static void ServeSlotsAndRobots()
    {
        ServeCatalogue();
        var slots = new Dictionary<int, Hashtable> { { 7, Slot("First", ControlType.KeyboardControl, true) }, { 8, Slot("Second", ControlType.CameraControl, false) } };
        GameServerStandIn.RegisterResponse(40, 0, new Dictionary<byte, object> { { 44, slots }, { 43, 7 }, { 58, new object[0] } }, null);
        GameServerStandIn.RegisterHandler(43, request =>
        {
            bool second = (int)request.Parameters[45] == 8;
            if (!second && !new[] { -1, 7 }.Contains((int)request.Parameters[45]))
                return new OperationResponse { ReturnCode = -1 };
            return new OperationResponse
            {
                Parameters = new Dictionary<byte, object>
                {
                    { 45, second ? 8 : 7 }, { 49, second ? RobotBytes(1) : RobotBytes(1, 2, 2) }, { 51, 0 }, { 52, new int[0] }, { 56, new int[0] }, { 59, 1 }, { 60, true }
                }
            };
        });
        GameServerStandIn.RegisterResponse(44, 0, null, null);
        GameServerStandIn.RegisterResponse(46, 0, null, null);
        GameServerStandIn.RegisterResponse(115, 0, null, null);
    }

    static Mothership.GarageSlot SlotNamed(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Mothership.GarageSlot>().Single(slot => slot.robotNameLabel.text == name);
    }

    // Clicking robot 8's slot selects it (op 44), loads it (op 43) with its control settings; its name field renames it
    // (op 46), and an empty name is refused.
    [Fact]
    public void ClickingASlotShowsItsRobotAndSubmittingANameRenamesIt()
    {
        ServeSlotsAndRobots();
        Probe probe = StartGarage(3);
        Assert.Equal(3, probe.Grid.GetActiveCount());
        SlotNamed("Second").buttonBroadcaster.OnClick();
        for (int frame = 0; frame < 3; frame++)
            EngineLoop.RunFrame();
        Assert.Equal(8, Sent(44).Parameters[48]);
        Assert.Equal(8, Sent(43).Parameters[45]);
        Assert.Equal(1, probe.Grid.GetActiveCount());
        Mothership.RobotSettingsView settings = UnityEngine.Object.FindObjectOfType<Mothership.RobotSettingsView>();
        Assert.Equal(settings.popupList.items[(int)ControlType.CameraControl], settings.popupList.value);
        UIInput name = SlotNamed("Second").robotNameInput;
        Assert.True(name.gameObject.activeSelf);
        name.value = "";
        name.Submit();
        name.value = "Renamed";
        name.Submit();
        EngineLoop.RunFrame();
        Assert.Equal("Renamed", GameServerStandIn.ReceivedRequests(GameServerStandIn.AnyApplication).Single(r => r.OperationCode == 46).Parameters[2]);
        Assert.Equal("Renamed", probe.Garage.GetRobotName());
        Assert.DoesNotContain(nameof(GarageSlotsLogic), _output.ToString());
    }

    [Fact]
    public void ControlSettingsShowWhatTheServerSentForTheShownRobotAndConfirmSavesTheChange()
    {
        ServeSlotsAndRobots();
        StartGarage(3);
        Mothership.RobotSettingsView view = UnityEngine.Object.FindObjectOfType<Mothership.RobotSettingsView>();
        Assert.Equal(view.popupList.items[(int)ControlType.KeyboardControl], view.popupList.value);
        Assert.True(view.verticalStrafingCheckbox.value);
        Assert.DoesNotContain(GameServerStandIn.ReceivedRequests(GameServerStandIn.AnyApplication), r => r.OperationCode == 115);
        view.verticalStrafingCheckbox.OnClick();
        view.settingsPanel.transform.Find("Confirm").GetComponent<UIGenericButtonBroadcaster>().OnClick();
        OperationRequest saved = Sent(115);
        Assert.Equal(7, saved.Parameters[45]);
        Assert.Equal((int)ControlType.KeyboardControl, saved.Parameters[59]);
        Assert.Equal(false, saved.Parameters[60]);
    }

    // The scene's signed-in user names the slots' thumbnails, so the slots answer fills the bar and the garage shows.
    [Fact]
    public void TheGarageOpensWithTheServedRobotInTheGridAndEveryServedSlotInTheBar()
    {
        ServeSlotsAndRobots();
        Probe probe = StartGarage(3);
        Assert.Equal(GuiScreens.Garage, probe.Screens.GetCurrentScreen());
        Assert.Equal(3, probe.Grid.GetActiveCount());
        Assert.False(probe.Loader.IsLoading());
        Assert.Equal(new[] { "First", "Second" }, UnityEngine.Object.FindObjectsOfType<Mothership.GarageSlot>().Select(slot => slot.robotNameLabel.text).OrderBy(name => name));
        // Every slot is in view, so the bar cannot scroll and its slider rests at the start.
        Assert.Equal(0f, UnityEngine.Object.FindObjectOfType<Mothership.GarageView>().slider.value);
    }

    [Fact]
    public void RemovingACubeAndOpeningTheBattleDialogueSavesTheRobotsBytesAndColours()
    {
        ServeCatalogue();
        ServeRobot(7, new[] { 3 }, 1, 2, 2);
        GameServerStandIn.RegisterResponse(41, 0, new Dictionary<byte, object> { { 1, 0 } }, null);
        GameServerStandIn.RegisterResponse(32, 0, null, null);
        Probe probe = StartGarage(3);
        RemoveCubeAt(new Int3(11, 0, 10));
        TestHost.PressButton(1517086637);
        for (int frame = 0; frame < 3; frame++)
            EngineLoop.RunFrame();
        OperationRequest save = Sent(41);
        KeyedItemList cubes = new MachineModel((byte[])save.Parameters[49]).GetCurrentMachineData();
        Assert.Equal(2, cubes.GetCount());
        Assert.Equal(new[] { 1u, 2u }, new[] { cubes[0].Sequence, cubes[1].Sequence }.OrderBy(t => t));
        Assert.Equal(new[] { 3 }, (int[])save.Parameters[52]);
        Assert.Equal(7, Sent(32).Parameters[31]);
    }

    // Robot 7's saved colours (op 33, one palette index a cube) come back on its cubes when the garage loads it, and the
    // cube's colour updater paints the palette colour.
    [Fact]
    public void TheRobotsSavedColoursComeBackWhenItLoads()
    {
        ServeCatalogue();
        ServeRobot(7, new int[0], 1, 2);
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, new byte[] { 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 200, 0, 0, 0, 0, 0, 0, 0, 0, 0 } } }, null);
        GameServerStandIn.RegisterResponse(33, 0, new Dictionary<byte, object> { { 33, new byte[] { 1, 0 } } }, null);
        string diffuse = ObfuscatedStrings.GetString(1517066059);
        Probe probe = StartGarage(3);
        Assert.Equal("player", Sent(33).Parameters[30]);
        Assert.Equal(7, Sent(33).Parameters[31]);
        Block cube = probe.Grid.GetCubeEntry(new Int3(10, 0, 10)).GetBlock();
        Assert.Equal(1, cube.colourIndex);
        Assert.Equal(0, probe.Grid.GetCubeEntry(new Int3(11, 0, 10)).GetBlock().colourIndex);
        Color painted = probe.Grid.GetCubeObject(new Int3(10, 0, 10)).GetComponentInChildren<MeshRenderer>().material.GetColor(diffuse);
        Assert.Equal(200, ((Color32)painted).r);
    }

    static OperationRequest Sent(byte operationCode)
    {
        return GameServerStandIn.ReceivedRequests(GameServerStandIn.AnyApplication).Last(r => r.OperationCode == operationCode);
    }

    // The player right-clicks the cube at the cell.
    static void RemoveCubeAt(Int3 cell)
    {
        Vector3 viewport = Camera.main.WorldToViewportPoint(GridConversion.IndexToWorldPosition(cell, Simulation.Hardware.Weapons.TargetType.Player));
        Input.SetMousePosition(new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f));
        Input.SetMouseButton(1, true);
        EngineLoop.RunFrame();
        Input.SetMouseButton(1, false);
    }

    // The player clicks the named button of the group; a frame passes.
    static void Click(GameObject group, string name)
    {
        group.transform.Find(name).GetComponent<UIGenericButtonBroadcaster>().OnClick();
        EngineLoop.RunFrame();
    }

    // Escape opens the hidden pause menu, with no confirmation, and its Resume closes it; Quit in the garage asks for
    // confirmation, whose Cancel hides it and whose Confirm asks the application to quit.
    [Fact]
    public void ThePauseMenusButtonsResumeOrQuitAfterConfirmation()
    {
        ServeCatalogue();
        ServeRobot(7, new int[0], 1);
        Probe probe = StartGarage(3);
        PauseMenuWidgetMothership menu = _context.GetComponentInChildren<PauseMenuWidgetMothership>(true);
        Assert.False(menu.gameObject.activeInHierarchy);
        TestHost.PressButton(1517081059);
        Assert.Equal(GuiScreens.PauseMenu, probe.Screens.GetCurrentScreen());
        Assert.False(menu.confirmQuitDialog.activeInHierarchy);
        EngineLoop.RunFrame();
        GameObject buttons = menu.onlineButtons.activeSelf ? menu.onlineButtons : menu.offlineButtons;
        Click(buttons, "Resume");
        Assert.Equal(GuiScreens.Garage, probe.Screens.GetCurrentScreen());
        Assert.False(menu.menuPanel.activeInHierarchy);
        TestHost.PressButton(1517081059);
        Click(buttons, "Quit");
        Assert.True(menu.confirmQuitDialog.activeInHierarchy);
        Click(menu.confirmQuitDialog, "Cancel");
        Assert.False(menu.confirmQuitDialog.activeSelf);
        Click(buttons, "Quit");
        Click(menu.confirmQuitDialog, "Confirm");
        Assert.True(Application.QuitRequested);
    }

    // With the robot's colours served, the load paints its cubes before the weapon order fills.
    [Fact]
    public void TheWeaponOrderListsTheLoadedRobotsWeapons()
    {
        ServeCatalogue();
        ServeRobot(7, new[] { 3, 5 }, 1, 2);
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, new byte[] { 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 200, 0, 0, 0, 0, 0, 0, 0, 0, 0 } } }, null);
        GameServerStandIn.RegisterResponse(33, 0, new Dictionary<byte, object> { { 33, new byte[] { 1, 0 } } }, null);
        Probe probe = StartGarage(3);
        Assert.Equal(new[] { 3, 5 }, probe.WeaponOrder.GetWeaponList()._order.ToArray());
    }

    // The robot holds a plasma cannon and its served weapon order the given weapons; the player picks the EMP module in the
    // cube selector (its key, the hardware tab, the module's cell, Escape) and places it on the robot.
    Probe PlaceTheEmpModule(int[] weaponOrder)
    {
        var cubes = new Dictionary<string, Hashtable>
        {
            { "1", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 100 } } },
            { "3", new Hashtable { { (byte)CubeDataParameterCode.ItemCategory, (int)ItemCategory.PlasmaCannon } } },
            { "7", new Hashtable { { (byte)CubeDataParameterCode.ItemCategory, (int)ItemCategory.EmpModule } } },
        };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 1, 10 }, { 3, 10 }, { 7, 10 } } } }, null);
        ServeRobot(7, weaponOrder, 1, 3);
        Probe probe = StartGarage(3);
        TestHost.PressButton(1517086709);
        EngineLoop.RunFrame();
        UnityEngine.Object.FindObjectOfType<Mothership.Inventory.CubeSelector>().transform.Find("Hardware").GetComponent<UIButton>().OnClick();
        EngineLoop.RunFrame();
        UnityEngine.Object.FindObjectsOfType<SetCurrentCubeTypeCommand>().First(cell => cell.cube.ID == 7).GetComponent<UIButton>().OnClick();
        TestHost.PressButton(1517081059);
        EngineLoop.RunFrame();
        Vector3 viewport = Camera.main.WorldToViewportPoint(GridConversion.IndexToWorldPosition(new Int3(10, 0, 10), Simulation.Hardware.Weapons.TargetType.Player));
        Input.SetMousePosition(new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f));
        Input.SetMouseButton(0, true);
        EngineLoop.RunFrame();
        Input.SetMouseButton(0, false);
        EngineLoop.RunFrame();
        return probe;
    }

    // A second weapon category opens the weapon order, which lists the robot's weapon and empty slots.
    [Fact]
    public void PlacingASecondWeaponCategoryOpensTheWeaponOrderListingTheRobotsWeapons()
    {
        Probe probe = PlaceTheEmpModule(new[] { (int)ItemCategory.PlasmaCannon });
        WeaponReorderView view = _context.GetComponentInChildren<WeaponReorderView>(true);
        Assert.Equal(3, probe.Grid.GetActiveCount());
        Assert.Equal(GuiScreens.ManageLoadoutScreen, probe.Screens.GetCurrentScreen());
        Assert.True(view.IsActive());
        Assert.Equal(new[] { (int)ItemCategory.PlasmaCannon, 0, 0, 0, 0 }, view.buttons.Select(button => button.itemDescriptorKey));
    }

    // The order lists the plasma cannon (selected) and a laser, and carries the placed EMP module: clicking the first weapon
    // and then the second puts the carried module in the second's place (SwapWeapons) and selects it; clicking an empty slot
    // then moves the selected module there. Closing the order with its key hands the buttons' order to WeaponOrderManager.
    [Fact]
    public void ClickingTheWeaponOrdersSlotsPlacesTheCarriedWeaponAndMovesTheSelectedOneToAnEmptySlot()
    {
        Probe probe = PlaceTheEmpModule(new[] { (int)ItemCategory.PlasmaCannon, (int)ItemCategory.LaserCannon });
        WeaponReorderView view = _context.GetComponentInChildren<WeaponReorderView>(true);
        foreach (int slot in new[] { 0, 1 })
            view.buttons[slot].GetComponent<UIButtonBroadcasterInt>().OnClick();
        Assert.Equal(new[] { (int)ItemCategory.PlasmaCannon, (int)ItemCategory.EmpModule, 0, 0, 0 }, view.buttons.Select(button => button.itemDescriptorKey));
        view.buttons[3].GetComponent<UIButtonBroadcasterInt>().OnClick();
        TestHost.PressButton(1517086415);
        Assert.Equal(new[] { (int)ItemCategory.PlasmaCannon, 0, 0, (int)ItemCategory.EmpModule, 0 }, view.buttons.Select(button => button.itemDescriptorKey));
        Assert.Equal(GuiScreens.Garage, probe.Screens.GetCurrentScreen());
        Assert.Equal(new[] { (int)ItemCategory.PlasmaCannon, 0, (int)ItemCategory.EmpModule }, probe.WeaponOrder.GetWeaponList()._order.ToArray());
    }

    [Fact]
    public void AFailedRobotRequestReleasesTheLoadingScreen()
    {
        ServeCatalogue();
        Probe probe = StartGarage(3);
        Assert.Equal(0, probe.Grid.GetActiveCount());
        Assert.False(probe.Loader.IsLoading());
        Assert.Contains(GameServerStandIn.ReceivedRequests("EventBus"), request => request.OperationCode == 43);
    }

    [Fact]
    public void TheGarageStartLoadsTheCubeCatalogueIntoTheRepository()
    {
        ServeCatalogue();
        Probe probe = StartGarage(3);
        foreach (uint id in new uint[] { 1, 2, 5 })
            Assert.Equal(new CubeTypeID(id), probe.Cubes.TryGetCubeTypeData(new CubeTypeID(id)).cubeData.cubeType);
        Assert.Null(probe.Cubes.TryGetCubeTypeData(new CubeTypeID(3)));
    }

    // The inventory owns four cubes of type 2; a robot that holds six loads with the four owned ones.
    [Fact]
    public void ARobotHoldingMoreCubesThanOwnedLoadsWithOnlyTheOwnedOnes()
    {
        ServeCatalogue();
        ServeRobot(7, new int[0], 2, 2, 2, 2, 2, 2);
        Probe probe = StartGarage(3);
        Assert.Equal(4, probe.Grid.GetActiveCount());
    }

    // The server refuses the save that the pause menu sends after a cube is removed; back in the garage the robot is sent
    // again.
    [Fact]
    public void ARefusedSaveIsSentAgainOnTheNextScreen()
    {
        ServeCatalogue();
        ServeRobot(7, new int[0], 1, 2, 2);
        int saves = 0;
        GameServerStandIn.RegisterHandler(41, request => ++saves == 1 ? new OperationResponse { ReturnCode = -1 } : new OperationResponse { Parameters = new Dictionary<byte, object> { { 1, 0 } } });
        GameServerStandIn.RegisterResponse(32, 0, null, null);
        StartGarage(3);
        RemoveCubeAt(new Int3(11, 0, 10));
        TestHost.PressButton(1517081059);
        for (int frame = 0; frame < 3; frame++)
            EngineLoop.RunFrame();
        Assert.Equal(1, saves);
        PauseMenuWidgetMothership menu = _context.GetComponentInChildren<PauseMenuWidgetMothership>(true);
        GameObject buttons = menu.onlineButtons.activeSelf ? menu.onlineButtons : menu.offlineButtons;
        Click(buttons, "Resume");
        for (int frame = 0; frame < 2; frame++)
            EngineLoop.RunFrame();
        Assert.Equal(2, saves);
        Assert.Equal(2, new MachineModel((byte[])Sent(41).Parameters[49]).GetCurrentMachineData().GetCount());
    }
}
