using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using Mothership;
using Robocraft.GUI;
using SocialServiceLayer.Photon;
using UnityEngine;
using Xunit;

public class ClanTests
{
    static readonly string Social = ObfuscatedStrings.GetString(1517151164);

    // Runs the garage scene from EditorContext's start; each frame retries the first step until it reports that it ran.
    // A view that throws while it runs fails the test (its coroutine logs a CoroutineException).
    static void RunGarage(params Func<bool>[] steps)
    {
        try
        {
            Assert.DoesNotContain(nameof(Svelto.Tasks.CoroutineException), TestHost.RunGarage(60, steps));
        }
        finally
        {
            SocialCache.clanInfo = null;
            SocialCache.clanCache = null;
        }
        Assert.Equal(0, TestHost.StepsLeft);
    }

    // The clan screen the garage's canvas holds.
    static ClanScreen Screen()
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<ClanScreen>(), screen => screen.transform.root.name.EndsWith("(Clone)"));
    }

    static T Section<T>() where T : ClanSectionViewBase
    {
        return Screen() == null ? null : Screen().ClanMainContainer.GetComponentInChildren<T>(true);
    }

    // The rows a section's list shows.
    static int Rows<T>(ClanSectionViewBase view) where T : GenericListComponentView
    {
        return view.GetComponentInChildren<T>(true).CurrentItemCount;
    }

    // The player clicks the shown widget of that name on the clan screen's canvas; false while none is shown.
    static bool Click(string name)
    {
        UIButton widget = Screen() == null ? null : Array.Find(Screen().transform.root.GetComponentsInChildren<UIButton>(), button => button.name == name);
        if (widget == null)
            return false;
        widget.OnClick();
        return true;
    }

    // A widget the clan code knows by a hidden name carries the key GetString returns for its id.
    static bool Click(int nameId)
    {
        return Click(ObfuscatedStrings.GetString(nameId));
    }

    static OperationRequest[] Received(SocialOperationCode code)
    {
        return GameServerStandIn.ReceivedRequests(Social).Where(request => request.OperationCode == (byte)code).ToArray();
    }

    static Hashtable Member(string name, ClanRole role)
    {
        return new Hashtable
        {
            { ObfuscatedStrings.GetString(1517147517), name }, { ObfuscatedStrings.GetString(1517147500), (int)MembershipStatus.Accepted },
            { ObfuscatedStrings.GetString(1517074101), true }, { ObfuscatedStrings.GetString(1517147486), (int)role },
            { ObfuscatedStrings.GetString(1517147473), true }, { ObfuscatedStrings.GetString(1517147456), 0 }
        };
    }

    static Dictionary<byte, object> Clan(string name, params Hashtable[] members)
    {
        return new Dictionary<byte, object>
        {
            { (byte)SocialParameterCode.ClanMembers, members }, { (byte)SocialParameterCode.XPToRobitsConversionRatio, 1f },
            { (byte)SocialParameterCode.ClanName, name }, { (byte)SocialParameterCode.ClanDescription, "" }, { (byte)SocialParameterCode.ClanType, 0 }
        };
    }

    // The social server answers a search with the given clans whose names hold its text.
    static void ServeSearch(params string[] clans)
    {
        GameServerStandIn.RegisterHandler(Social, (byte)SocialOperationCode.SearchClans, request => new OperationResponse
        {
            ReturnCode = 0,
            Parameters = new Dictionary<byte, object>
            {
                { (byte)SocialParameterCode.Clans, clans.Where(clan => clan.Contains((string)request.Parameters[(byte)SocialParameterCode.SearchString])).Select(clan => new Hashtable
                {
                    { (byte)SocialParameterCode.ClanName, clan }, { (byte)SocialParameterCode.ClanDescription, "" },
                    { (byte)SocialParameterCode.ClanType, 0 }, { (byte)SocialParameterCode.ClanSize, 3 }
                }).ToArray() }
            }
        });
    }

    // The player opens the clan screen, picks the served clan "alpha" from the search tab's list, clicks the join button on its
    // page and waits for the joined clan's members; the social server serves alpha, with the player once joined.
    static Func<bool>[] JoinAlpha(params Func<bool>[] then)
    {
        ServeSearch("alpha");
        Dictionary<byte, object> joined = Clan("alpha", Member("ally", ClanRole.Leader), Member("player", ClanRole.Member));
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetClanInfo, 0, Clan("alpha", Member("ally", ClanRole.Leader)), null);
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.JoinClan, 0, joined, null);
        GameServerStandIn.RegisterHandler(Social, (byte)SocialOperationCode.GetMyClanInfo, request => new OperationResponse
        {
            ReturnCode = 0, Parameters = Received(SocialOperationCode.JoinClan).Length == 0 ? new Dictionary<byte, object>() : joined
        });
        return new Func<bool>[]
        {
            () => Click(1517038110),
            () => Click("Tab1"),
            () => Click(1517045516),
            () => Click(1517047980),
            () => Rows<ClanPlayersListComponentView>(Section<YourClanView>()) == 2
        }.Concat(then).ToArray();
    }

    [Fact]
    public void TheClanButtonOpensTheClanScreenOnTheCreateTabAndItOrTheFriendButtonClosesIt()
    {
        bool opened = false, closed = false, closedByFriends = false;
        RunGarage(
            () => Click(1517038110),
            () =>
            {
                opened = Screen().mainPanel.activeInHierarchy && Section<CreateClanView>().gameObject.activeInHierarchy;
                return Click(1517038110);
            },
            () => (closed = !Screen().mainPanel.activeSelf) && Click(1517038110),
            () => Screen().mainPanel.activeSelf && Click(1517038081),
            () => closedByFriends = !Screen().mainPanel.activeSelf);
        Assert.True(opened);
        Assert.True(closed);
        Assert.True(closedByFriends);
    }

    [Fact]
    public void ASearchTypedAndSubmittedSendsItsTextAndListsTheServedClans()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, new Dictionary<byte, object>(), null);
        ServeSearch("alpha", "beta");
        bool listed = false;
        RunGarage(
            () => Click(1517038110),
            () => Click("Tab1"),
            () =>
            {
                UIInput search = Section<SearchClansView>().SearchTextEntryContainerArea.GetComponentInChildren<UIInput>();
                search.Insert("al");
                search.Submit();
                return true;
            },
            () => listed = Received(SocialOperationCode.SearchClans).Any(search => "al".Equals(search.Parameters[(byte)SocialParameterCode.SearchString]))
                && Rows<ClanSearchListComponentView>(Section<SearchClansView>()) == 1);
        Assert.True(listed);
    }

    [Fact]
    public void AClanPickedFromTheSearchIsJoinedAndListsItsMembers()
    {
        object joined = null;
        RunGarage(JoinAlpha(() => (joined = Received(SocialOperationCode.JoinClan).Single().Parameters[(byte)SocialParameterCode.ClanName]) != null));
        Assert.Equal("alpha", joined);
    }

    [Fact]
    public void TheClanIsLeftOnlyOnceTheLeaveIsConfirmed()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.LeaveClan, 0, null, null);
        int beforeConfirmation = -1;
        bool createTabShown = false;
        RunGarage(JoinAlpha(
            () => Click(1517048002),
            () =>
            {
                beforeConfirmation = Received(SocialOperationCode.LeaveClan).Length;
                return Click(1517047908);
            },
            () => createTabShown = Received(SocialOperationCode.LeaveClan).Length == 1 && Section<CreateClanView>().gameObject.activeInHierarchy));
        Assert.Equal(0, beforeConfirmation);
        Assert.True(createTabShown);
    }
}
