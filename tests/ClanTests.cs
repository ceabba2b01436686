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
    static void RunGarage(params Func<bool>[] steps)
    {
        Authentication.User.Instance().Username = "me";
        try
        {
            TestHost.RunGarage(60, steps);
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

    // The data a section's list shows: the model its controller holds under the given field.
    static ClanSearchContext Model(ClanSectionViewBase view, string field)
    {
        return (ClanSearchContext)TestHost.Field(TestHost.Field(view, "_controller"), field);
    }

    static void Click(int buttonId)
    {
        Section<YourClanView>().Listen(new GenericComponentMessage(MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(buttonId)));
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

    [Fact]
    public void ASearchSendsItsTextAndListsTheServedClans()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, new Dictionary<byte, object>(), null);
        var clans = new[] { "alpha", "beta" }.Select(clan => new Hashtable
        {
            { (byte)SocialParameterCode.ClanName, clan }, { (byte)SocialParameterCode.ClanDescription, "" },
            { (byte)SocialParameterCode.ClanType, 0 }, { (byte)SocialParameterCode.ClanSize, 3 }
        }).ToArray();
        var searches = new List<OperationRequest>();
        GameServerStandIn.RegisterHandler(Social, (byte)SocialOperationCode.SearchClans, request =>
        {
            searches.Add(request);
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.Clans, clans } } };
        });
        ClanSearchContext found = null;
        RunGarage(
            () =>
            {
                if (Section<SearchClansView>() == null)
                    return false;
                Section<SearchClansView>().Listen(new GenericComponentMessage(MessageType.TextEntrySubmitted, string.Empty, string.Empty, new StringDataContainer("al")));
                return true;
            },
            () =>
            {
                found = Model(Section<SearchClansView>(), "_clanList");
                return searches.Any(search => "al".Equals(search.Parameters[(byte)SocialParameterCode.SearchString])) && found.GetPriority() == 2;
            });
        Assert.Equal("beta", found.ConvertKeyToType<SocialServiceLayer.ClanInfo>(1).ClanName);
    }

    [Fact]
    public void JoiningAClanSendsItsNameAndCachesTheJoinedClan()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.JoinClan, 0, Clan("alpha", Member("ally", ClanRole.Leader), Member("me", ClanRole.Member)), null);
        OperationRequest[] joins = null;
        string cached = null;
        RunGarage(
            () =>
            {
                if (Section<YourClanView>() == null)
                    return false;
                Send(SocialMessageType.ConfigureYourClanData, "alpha");
                Click(1517047980);
                return true;
            },
            () =>
            {
                joins = Received(SocialOperationCode.JoinClan);
                cached = SocialCache.clanInfo == null ? null : SocialCache.clanInfo.ClanName;
                return cached != null;
            });
        Assert.Equal("alpha", joins.Single().Parameters[(byte)SocialParameterCode.ClanName]);
        Assert.Equal("alpha", cached);
    }

    [Fact]
    public void TheYourClanSectionListsTheServedMembers()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, Clan("alpha", Member("ally", ClanRole.Leader), Member("me", ClanRole.Member)), null);
        ClanSearchContext members = null;
        RunGarage(
            () =>
            {
                if (Section<YourClanView>() == null)
                    return false;
                Send(SocialMessageType.ConfigureYourClanData, string.Empty);
                return true;
            },
            () =>
            {
                members = Model(Section<YourClanView>(), "mClanViewModel");
                return members.GetPriority() > 0;
            });
        Assert.Contains(Enumerable.Range(0, members.GetPriority()), i => members.ConvertKeyToType<ClanMemberSortingData>(i) != null && members.ConvertKeyToType<ClanMemberSortingData>(i).member.Name == "ally");
    }

    [Fact]
    public void LeavingTheClanSendsTheRequestClearsTheCacheAndReturnsToTheCreateTab()
    {
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.GetMyClanInfo, 0, Clan("alpha", Member("me", ClanRole.Leader)), null);
        GameServerStandIn.RegisterResponse(Social, (byte)SocialOperationCode.LeaveClan, 0, null, null);
        int leaves = 0;
        string inClanTab = null, tab = null;
        RunGarage(
            () =>
            {
                if (Section<YourClanView>() == null || SocialCache.clanInfo == null)
                    return false;
                Send(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan));
                inClanTab = Screen().tabLabels[0].text;
                Click(1517047908);
                return true;
            },
            () =>
            {
                leaves = Received(SocialOperationCode.LeaveClan).Length;
                tab = Screen().tabLabels[0].text;
                return SocialCache.clanInfo == null;
            });
        Assert.Equal(1, leaves);
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString("Clans_UI_My_Clan_Tab"), inClanTab);
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString("Clans_UI_Create_Clan_Tab"), tab);
    }
}
