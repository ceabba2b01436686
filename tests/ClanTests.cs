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
        Authentication.User.Instance().Username = "me";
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

    // The clan screen the garage's canvas holds; messages sent down it reach the clan sections as the screen's widgets send them.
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

    static void Send(SocialMessageType type, string details, object data = null)
    {
        Screen().SendClanMessage(new SocialMessage(type, details, data));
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

    [Fact]
    public void AClanIsCreatedAndAnEmptyNameIsRefused()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.CreateClan, 0, null, null);
        // The name pattern is a hidden string: a name passes it when it holds the pattern's stand-in key.
        string name = ObfuscatedStrings.GetString(1517034666);
        int refused = -1;
        OperationRequest[] created = null;
        string cached = null;
        RunGarage(
            () =>
            {
                if (Screen() == null)
                    return false;
                Send(SocialMessageType.CreateClanAvatarChanged, string.Empty, new byte[1]);
                Send(SocialMessageType.CreateClanNameChanged, " ");
                Send(SocialMessageType.CreateClanButtonClicked, string.Empty);
                refused = Received(SocialOperationCode.CreateClan).Length;
                Send(SocialMessageType.CreateClanNameChanged, name);
                Send(SocialMessageType.CreateClanButtonClicked, string.Empty);
                return true;
            },
            () =>
            {
                created = Received(SocialOperationCode.CreateClan);
                cached = SocialCache.clanInfo == null ? null : SocialCache.clanInfo.ClanName;
                return cached != null;
            });
        Assert.Equal(0, refused);
        Assert.Equal(name, created.Single().Parameters[(byte)SocialParameterCode.ClanName]);
        Assert.Equal(name, cached);
    }

    // No widget sends a tab's selection (README), so the test sends the search tab's to the screen; the player types and submits.
    [Fact]
    public void ASearchTypedAndSubmittedSendsItsTextAndListsTheServedClans()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, new Dictionary<byte, object>(), null);
        var searches = new List<OperationRequest>();
        GameServerStandIn.RegisterHandler(Social, (byte)SocialOperationCode.SearchClans, request =>
        {
            searches.Add(request);
            var clans = new[] { "alpha", "beta" }.Where(clan => clan.Contains((string)request.Parameters[(byte)SocialParameterCode.SearchString])).Select(clan => new Hashtable
            {
                { (byte)SocialParameterCode.ClanName, clan }, { (byte)SocialParameterCode.ClanDescription, "" },
                { (byte)SocialParameterCode.ClanType, 0 }, { (byte)SocialParameterCode.ClanSize, 3 }
            }).ToArray();
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.Clans, clans } } };
        });
        int rows = 0;
        RunGarage(
            () =>
            {
                if (Section<SearchClansView>() == null)
                    return false;
                Send(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(1, ClanSectionType.SearchClan));
                return true;
            },
            () =>
            {
                UIInput search = Section<SearchClansView>().SearchTextEntryContainerArea.GetComponentInChildren<UIInput>();
                if (search == null)
                    return false;
                search.Insert("al");
                search.Submit();
                return true;
            },
            () =>
            {
                rows = Rows<ClanSearchListComponentView>(Section<SearchClansView>());
                return searches.Any(search => "al".Equals(search.Parameters[(byte)SocialParameterCode.SearchString])) && rows == 1;
            });
        Assert.Equal(1, rows);
    }

    [Fact]
    public void TheYourClanSectionListsTheServedMembers()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, Clan("alpha", Member("ally", ClanRole.Leader), Member("me", ClanRole.Member)), null);
        int rows = 0;
        RunGarage(
            () =>
            {
                if (Section<YourClanView>() == null)
                    return false;
                Send(SocialMessageType.ConfigureYourClanData, string.Empty);
                return true;
            },
            () => (rows = Rows<ClanPlayersListComponentView>(Section<YourClanView>())) > 0);
        Assert.Equal(2, rows);
    }

    // The your-clan section acts on a button by a hidden name (ClanSocialScreen.HandleGenericMessage), while its builder names the
    // join and leave buttons plainly (YourClanViewBuilder): a player's click on either reaches the section and sends no request.
    [Fact]
    public void TheSectionKnowsItsJoinAndLeaveButtonsByHiddenNamesSoTheirClicksSendNothing()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, Clan("alpha", Member("me", ClanRole.Leader)), null);
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.JoinClan, 0, Clan("alpha", Member("me", ClanRole.Member)), null);
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.LeaveClan, 0, null, null);
        int frames = 0;
        RunGarage(
            () =>
            {
                if (Section<YourClanView>() == null || SocialCache.clanInfo == null)
                    return false;
                Section<YourClanView>().JoinButtonTemplate.GetComponent<UIButton>().OnClick();
                Section<YourClanView>().LeaveButtonTemplate.GetComponent<UIButton>().OnClick();
                return true;
            },
            () => ++frames == 10);
        Assert.Empty(Received(SocialOperationCode.JoinClan));
        Assert.Empty(Received(SocialOperationCode.LeaveClan));
    }
}
