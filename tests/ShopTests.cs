using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using Mothership;
using UnityEngine;
using Xunit;
using static TestHost;

public class ShopTests
{
    // The player: one action a frame, in order, while the host runs the garage scene.
    static string RunGarage(params Action[] steps)
    {
        var frames = new List<Func<bool>> { () => true, () => true };
        foreach (Action step in steps)
        {
            frames.Add(() => { step(); return true; });
            frames.Add(() => true);
        }
        return TestHost.RunGarage(frames.Count + 2, frames.ToArray());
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
        var cubes = new Dictionary<string, Hashtable> { { "42", new Hashtable { { "itemWidth", 100 } } } };
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, cubes } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 42, 3 } } } }, null);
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

    [Fact]
    public void AValidPromoCodeAddsItsAwardAndAnEmptyCodeShowsTheServersRefusal()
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
            () => Build<GameSessionState>().ShowScreen(GuiScreens.EnterCodeScreen),
            () => (screen = UnityEngine.Object.FindObjectOfType<EnterCodeScreen>()).codeInput.value = "",
            () => Click("Submit"),
            () => screen.codeInput.value = "GIFT",
            () => Click("Submit"),
            () => Click("Ok"),
            () => owned = ((CubeInventory)Build<CameraRig>()).GetOwnedCount(new CubeTypeID(42)));
        Assert.DoesNotContain("NullReferenceException", output);
        Assert.Equal(new object[] { "", "GIFT" }, codes);
        Assert.Contains("no such code", output);
        Assert.Equal("five cubes", screen.confirmDetailLabel.text);
        Assert.Equal(8u, owned);
    }

    [Fact]
    public void TheLeagueScreenShowsTheServedLeague()
    {
        GameServerStandIn.RegisterResponse(58, 0, new Dictionary<byte, object> { { 1, 3 }, { 2, 2 }, { 3, true } }, null);
        LeagueScreen screen = null;
        RunGarage(
            () => Build<GameSessionState>().ShowScreen(GuiScreens.LeagueScreen),
            () => screen = UnityEngine.Object.FindObjectOfType<LeagueScreen>());
        Assert.True(screen.IsActive());
        Assert.Equal(new[] { false, false, false, true, false, false }, screen.leagues.Select(league => league.activeSelf));
        Assert.Equal(new[] { true, true, false, false, false }, screen.stars.Select(star => star.activeSelf));
        Assert.False(screen.panelWarningMessage.activeSelf);
    }
}
