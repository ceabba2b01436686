using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using Mothership;
using Services.Web.Photon;
using UnityEngine;
using Xunit;

public class ShopTests
{
    // The player: after two idle frames, one action every other frame while the host runs the garage scene.
    static string RunGarage(params Action[] steps)
    {
        var played = new List<Func<bool>> { () => true, () => true };
        foreach (Action step in steps)
        {
            played.Add(() => { step(); return true; });
            played.Add(() => true);
        }
        return TestHost.RunGarage(played.Count + 2, played.ToArray());
    }

    static void Click(string path)
    {
        GameObject.Find(path).GetComponent<UIButton>().OnClick();
    }

    static void Press(string action, bool pressed)
    {
        Rewired.ReInput.players.GetPlayer(0).SetButton(action, pressed);
    }

    static void ServeCatalogueAndInventory()
    {
        var cubes = new Dictionary<string, Hashtable> { { "42", new Hashtable { { (byte)CubeDataParameterCode.ItemWidth, 100 } } } };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 42, 3 } } } }, null);
    }

    // The rarity table (op 79) under the keys its parse reads: cube 0x2A is a recyclable Rare with the given costs.
    static void ServeRarityTable()
    {
        Func<int, object> key = id => ObfuscatedStrings.GetString(id);
        var row = new Hashtable
        {
            { key(1517128469), key(1517128430) }, { key(1517128341), 0u }, { key(1517128329), 30u }, { key(1517128319), 70 },
            { key(1517128307), true }, { key(1517128287), true }, { key(1517128265), true }, { key(1517128255), "cube" }
        };
        GameServerStandIn.RegisterResponse(79, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "2A", row } } } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.LoadWallet, 0, new Dictionary<byte, object> { { 1, 1000L } }, null);
    }

    static byte[] ShopItems(params string[] names)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            writer.Write(100 + i);
            writer.Write(names[i]);
            writer.Write("creator");
            writer.Write("region");
            writer.Write(4.0);
            writer.Write(0.0);
            writer.Write(1);
            writer.Write(0L);
            writer.Write(true);
            writer.Write("token");
            writer.Write(0L);
            writer.Write(500);
            writer.Write(0);
            writer.Write(false);
            writer.Write("note");
            writer.Write(0);
        }
        return stream.ToArray();
    }

    [Fact]
    public void TheShopListsServedRobotsFiltersThemAndSendsAPurchase()
    {
        var listRequests = new List<byte[]>();
        var purchases = new List<object>();
        GameServerStandIn.RegisterHandler(86, request =>
        {
            listRequests.Add((byte[])request.Parameters[92]);
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 93, ShopItems("Alpha", "Beta") } } };
        });
        GameServerStandIn.RegisterHandler(98, request =>
        {
            purchases.Add(request.Parameters[1]);
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object>() };
        });
        RobotShopMainView shop = null;
        RobotShopCommunityItemView item = null;
        RunGarage(
            () => Press(ObfuscatedStrings.GetString(1517086623), true),
            () => Press(ObfuscatedStrings.GetString(1517086623), false),
            () => shop = UnityEngine.Object.FindObjectOfType<RobotShopMainView>(),
            () => shop.sortByFilter.GetComponent<UIPopupList>().value = shop.sortByFilter.GetComponent<UIPopupList>().items[3],
            () => item = shop.itemGrid.GetChild(1).GetComponent<RobotShopCommunityItemView>(),
            () => item.buyButton.OnClick());
        Assert.Equal(2, listRequests.Count);
        Assert.Equal((int)ItemSortMode.CPU, BitConverter.ToInt32(listRequests[1], 17));
        Assert.Equal("Beta", item.robotName.text);
        Assert.Equal(new object[] { 101 }, purchases);
    }

    // Nothing opens the enter-code screen (README, "Jobs that stop"): the test shows it by hand.
    [Fact]
    public void TheEnterCodeScreensSubmitAddsAValidCodesAwardAndShowsTheServersRefusalOfAnEmptyOne()
    {
        ServeCatalogueAndInventory();
        var codes = new List<object>();
        GameServerStandIn.RegisterHandler(107, request =>
        {
            string code = (string)request.Parameters[49];
            codes.Add(code);
            return code == ""
                ? new OperationResponse { ReturnCode = 0, DebugMessage = "no such code", Parameters = new Dictionary<byte, object> { { 50, 2 } } }
                : new OperationResponse { ReturnCode = 0, DebugMessage = "{\"2a\": 5}", Parameters = new Dictionary<byte, object> { { 50, 0 }, { 51, "five cubes" } } };
        });
        EnterCodeScreen screen = null;
        uint owned = 0;
        string output = RunGarage(
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.EnterCodeScreen),
            () => (screen = UnityEngine.Object.FindObjectOfType<EnterCodeScreen>()).codeInput.value = "",
            () => Click("Submit"),
            () => screen.codeInput.value = "GIFT",
            () => Click("Submit"),
            () => Click("Ok"),
            () => owned = ((CubeInventory)TestHost.Build<CameraRig>()).GetOwnedCount(new CubeTypeID(42)));
        Assert.DoesNotContain("NullReferenceException", output);
        Assert.Equal(new object[] { "", "GIFT" }, codes);
        Assert.Contains("no such code", output);
        Assert.Equal("five cubes", screen.confirmDetailLabel.text);
        Assert.Equal(8u, owned);
    }

    // Nothing opens the league screen (README, "Jobs that stop"): the test shows it by hand.
    [Fact]
    public void TheLeagueScreenMarksTheServedLeagueAndItsStars()
    {
        GameServerStandIn.RegisterResponse(58, 0, new Dictionary<byte, object> { { 1, 3 }, { 2, 2 }, { 3, true } }, null);
        LeagueScreen screen = null;
        RunGarage(
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.LeagueScreen),
            () => screen = UnityEngine.Object.FindObjectOfType<LeagueScreen>());
        Assert.True(screen.IsActive());
        Assert.Equal(new[] { false, false, false, true, false, false }, screen.leagues.Select(league => league.activeSelf));
        Assert.Equal(new[] { true, true, false, false, false }, screen.stars.Select(star => star.activeSelf));
        Assert.False(screen.panelWarningMessage.activeSelf);
    }

    // The recycler's and the forge's grids stop on the first commit's start-up order (README, "The forge screens"): the
    // recycle and forge tests hand the open screen the cart message that a cell's add button sends.
    [Fact]
    public void ARecycleCartsConfirmSendsItsCubesAndTheInventoryTakesTheServersNewCount()
    {
        ServeCatalogueAndInventory();
        ServeRarityTable();
        // The garage starts with none of cube 42 (its first inventory answer counts the cubes as in use, see
        // CubeInventory.OnDefaultDataReceived); a promo code awards five, which the server's later answers hold.
        int inventoryLoads = 0;
        GameServerStandIn.RegisterHandler(16, request => new OperationResponse
        {
            ReturnCode = 0,
            Parameters = new Dictionary<byte, object> { { 16, inventoryLoads++ == 0 ? new Dictionary<int, int>() : new Dictionary<int, int> { { 42, 5 } } } }
        });
        GameServerStandIn.RegisterResponse(107, 0, new Dictionary<byte, object> { { 50, 0 }, { 51, "five cubes" } }, "{\"2a\": 5}");
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.LoadRecyclerPremiumMultiplier, 0, new Dictionary<byte, object> { { 1, 1.5f } }, null);
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.GetPremiumTimespan, 0, new Dictionary<byte, object> { { 1, 0.0 } }, null);
        var recycled = new List<Dictionary<uint, uint>>();
        GameServerStandIn.RegisterHandler(17, request =>
        {
#pragma warning disable SYSLIB0011
            recycled.Add((Dictionary<uint, uint>)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream((byte[])request.Parameters[72])));
#pragma warning restore SYSLIB0011
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 73, new Dictionary<string, int> { { "2A", 4 } } }, { 74, 5L } } };
        });
        Mothership.Recycler.CubeRecycler recycler = null;
        Func<Mothership.Recycler.RecyclerActionType, Mothership.Recycler.RecyclerDoActionButton> button = action =>
            recycler.GetComponentsInChildren<Mothership.Recycler.RecyclerDoActionButton>(true).First(b => b.actionType == action);
        uint owned = 0;
        RunGarage(
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.EnterCodeScreen),
            () => UnityEngine.Object.FindObjectOfType<EnterCodeScreen>().codeInput.value = "GIFT",
            () => Click("Submit"),
            () => Click("Ok"),
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.RecyclerScreen),
            () => recycler = UnityEngine.Object.FindObjectsOfType<Mothership.Recycler.CubeRecycler>().Single(r => r.IsActive()),
            () => recycler.Listen(new Mothership.Recycler.AddCubesToCartRequest { CubeType = new CubeTypeID(42), quantity = 1 }),
            () => button(Mothership.Recycler.RecyclerActionType.RecycleItemsInitiate).OnClick(),
            () => button(Mothership.Recycler.RecyclerActionType.RecycleItemsConfirmed).OnClick(),
            () => owned = ((CubeInventory)TestHost.Build<CameraRig>()).GetOwnedCount(new CubeTypeID(42)));
        Assert.Equal(new[] { new Dictionary<uint, uint> { { 42, 1 } } }, recycled);
        // The server answers the cube's new count (four of the five are left), which the inventory takes as it is.
        Assert.Equal(4u, owned);
    }

    [Fact]
    public void AForgeCartsConfirmShowsItsCostSendsItsCubesAndTheInventoryTakesTheServersNewCount()
    {
        ServeCatalogueAndInventory();
        ServeRarityTable();
        var forged = new List<Dictionary<uint, uint>>();
        GameServerStandIn.RegisterHandler(64, request =>
        {
#pragma warning disable SYSLIB0011
            forged.Add((Dictionary<uint, uint>)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream((byte[])request.Parameters[72])));
#pragma warning restore SYSLIB0011
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 73, new Dictionary<string, int> { { "2A", 4 } } }, { 74, 5L } } };
        });
        Mothership.Forge.CubeForge forge = null;
        Func<Mothership.Forge.ForgeActionType, Mothership.Forge.ForgeDoActionButton> button = action =>
            forge.GetComponentsInChildren<Mothership.Forge.ForgeDoActionButton>(true).First(b => b.actionType == action);
        string totalShown = null, countShown = null;
        uint owned = 0;
        RunGarage(
            () => Press(ObfuscatedStrings.GetString(1517086673), true),
            () => Press(ObfuscatedStrings.GetString(1517086673), false),
            () => forge = UnityEngine.Object.FindObjectsOfType<Mothership.Forge.CubeForge>().Single(f => f.IsActive()),
            () => forge.Listen(new CubeRecord { CubeType = new CubeTypeID(42), Revision = 1 }),
            () => button(Mothership.Forge.ForgeActionType.ForgeItemsInitiate).OnClick(),
            () => totalShown = forge.GetComponentInChildren<Mothership.Forge.ConfirmForgeItemsDialog>().totalRobitsCostLabel.text,
            () => countShown = forge.GetComponentInChildren<Mothership.Forge.ConfirmForgeItemsDialog>().numCubesLabel.text,
            () => button(Mothership.Forge.ForgeActionType.ForgeItemsConfirmed).OnClick(),
            () => owned = ((CubeInventory)TestHost.Build<CameraRig>()).GetOwnedCount(new CubeTypeID(42)));
        Assert.Equal("70", totalShown);
        Assert.Equal("1", countShown);
        Assert.Equal(new[] { new Dictionary<uint, uint> { { 42, 1 } } }, forged);
        // The server answers the new count: the three owned and the forged one.
        Assert.Equal(4u, owned);
        Assert.Null(forge.GetComponentInChildren<Mothership.Forge.ConfirmForgeItemsDialog>());
    }

    // The crate job stops (README, "Jobs that stop"): nothing in the client fills the crate list (CrateDataReader.ReadCrates
    // has no caller), so the test puts one crate, read by the client's reader, where the crate screen takes it; and the
    // catalogue's parse reads no name key, so the test gives cube 42 one. The screen is shown by hand: no screen is registered for it.
    [Fact]
    public void ACratesOpenRequestCarriesItsNameAndItsAnswerAddsTheCubesToTheInventoryAndTheCollectedList()
    {
        ServeCatalogueAndInventory();
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write((short)1);
        writer.Write("Crate1");
        writer.Write(new byte[] { (byte)Loot.CrateCategory.Gold, (byte)Loot.CrateSource.Shop, 0, 0, 1 });
        writer.Write(42u);
        writer.Write((ushort)2);
        writer.Write(new byte[] { (byte)Loot.CubeRarity.Rare, 0 });
        GameStaticState.PendingNotifications = CrateDataReader.ReadCrates(stream.ToArray());
        int crates = 1;
        var opened = new List<object>();
        GameServerStandIn.RegisterHandler(77, request => new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 84, crates } } });
        GameServerStandIn.RegisterHandler(78, request =>
        {
            opened.Add(request.Parameters[84]);
            crates--;
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 73, new Dictionary<string, int> { { "2A", 5 } } } } };
        });
        Transform screen = null;
        SalvageCrateCollectListItem row = null;
        uint owned = 0;
        int cratesLeft = -1;
        RunGarage(
            () => TestHost.Build<ConfigProvider>().TryGetCubeTypeData(new CubeTypeID(42)).nameStrKey = "CUBE_42",
            () => (screen = UnityEngine.Object.FindObjectOfType<EditorContext>().transform.Find("OpenCrateScreen")).gameObject.SetActive(true),
            () => { },
            () => { },
            () => row = screen.GetComponentsInChildren<SalvageCrateCollectListItem>().Single(),
            () => owned = ((CubeInventory)TestHost.Build<CameraRig>()).GetOwnedCount(new CubeTypeID(42)),
            () => cratesLeft = GameStaticState.PendingNotifications.Count);
        Assert.Equal(new object[] { new[] { "Crate1" } }, opened);
        Assert.Equal(5u, owned);
        Assert.Equal(0, cratesLeft);
        Assert.Equal("CUBE_42", row.cubeName.text);
        Assert.Equal("x2", row.cubeAmount.text);
    }

    // The league rewards' opening stops (README, "Jobs that stop"): LeagueRewardsPresenter.ShowScreen has no caller, so the
    // test shows the screen by hand; it animates the served league change.
    [Fact]
    public void TheLeagueRewardsScreenAnimatesTheServedPromotionToTheNewLeague()
    {
        GameServerStandIn.RegisterResponse((byte)WebServicesOperationCode.LoadLastGameLeagueChange, 0, new Dictionary<byte, object>
        {
            { 1, 1 }, { 2, 4 }, { 3, 2 }, { 4, 0 }, { 5, true }, { 6, true }, { 7, 40.0 }
        }, null);
        // The server refuses to store the previous league score; the screen still closes.
        GameServerStandIn.RegisterResponse(109, -1, null, null);
        LeagueRewardsScreen screen = null;
        bool[] leagues = null;
        RunGarage(
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.LeagueRewardsScreen),
            () => screen = UnityEngine.Object.FindObjectOfType<LeagueRewardsScreen>(),
            () => { }, () => { }, () => { }, () => { }, () => { }, () => { }, () => { }, () => { },
            () => leagues = screen.panelsLeagues.Select(league => league.activeSelf).ToArray(),
            () => TestHost.Build<GameSessionState>().CloseCurrentScreen(true), () => { }, () => { }, () => { });
        Assert.Equal(new[] { false, false, true, false, false }, leagues);
        Assert.Equal("STR_ELO_CHANGE_UP_HUGE", screen.eloChangeLabel.text);
        Assert.False(screen.IsActive());
    }

    // The review job stops (README, "Jobs that stop"): nothing calls ReviewRequestPresenter.TryOpenReviewPopup, so the
    // test shows the prompt as the garage's pop-up screen by hand; it closes on the player's yes.
    [Fact]
    public void TheReviewPromptsYesButtonClosesThePopUpScreen()
    {
        Mothership.ReviewRequestView view = null;
        bool shown = false;
        GuiScreens afterConfirm = GuiScreens.Undefined;
        RunGarage(
            () => TestHost.Build<GameSessionState>().ShowScreen(GuiScreens.GenericPopUp),
            () => shown = (view = UnityEngine.Object.FindObjectOfType<Mothership.ReviewRequestView>()).IsActive(),
            () => view.transform.Find("Yes").GetComponent<UIGenericButtonBroadcaster>().OnClick(),
            () => afterConfirm = TestHost.Build<GameSessionState>().GetCurrentScreen());
        Assert.True(shown);
        Assert.False(view.IsActive());
        Assert.NotEqual(GuiScreens.GenericPopUp, afterConfirm);
    }
}
