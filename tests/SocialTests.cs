using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using UnityEngine;
using Xunit;

public class SocialTests
{
    static readonly string Social = ObfuscatedStrings.GetString(1517151164);

    // Runs the garage scene from EditorContext's start; each frame retries the first step until it reports that it ran.
    static string RunGarage(params Func<bool>[] steps)
    {
        SocialCache.friends = null;
        try
        {
            return TestHost.RunGarage(120, steps);
        }
        finally
        {
            SocialCache.friends = null;
        }
    }

    static EventData Event(SocialEventCode code, params object[] keysAndValues)
    {
        var parameters = new Dictionary<byte, object>();
        for (int i = 0; i < keysAndValues.Length; i += 2)
            parameters[(byte)(SocialParameterCode)keysAndValues[i]] = keysAndValues[i + 1];
        return new EventData { Code = (byte)code, Parameters = parameters };
    }

    // The served friends: a sent invite, two received ones and a friend, offline.
    static void ServeFriends()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object>
        {
            { 5, new[] { new Friend("ally", FriendInviteStatus.Accepted), new Friend("asker", FriendInviteStatus.InvitePending),
                new Friend("bother", FriendInviteStatus.InvitePending), new Friend("sent", FriendInviteStatus.InviteSent) } },
            { 9, new Hashtable[0] }
        }, null);
    }

    // The friend list's row that shows the named friend.
    static FriendListEntryView Row(string name)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<FriendListEntryView>(), row => row.nameLabel.text == name);
    }

    static void Click(FriendListEntryView row, string button)
    {
        row.transform.Find(button).GetComponent<UIButton>().OnClick();
    }

    // Once the popup menu of that type shows, the player clicks its entries or buttons that carry the names it knows them by.
    static Func<bool> ClickMenu(Robocraft.GUI.PopupMenuType type, params int[] names)
    {
        return () =>
        {
            Robocraft.GUI.GenericPopupMenuView menu = Array.Find(UnityEngine.Object.FindObjectsOfType<Robocraft.GUI.GenericPopupMenuView>(), found => found.popupMenu == type);
            if (!menu.gameObject.activeSelf)
                return false;
            foreach (int name in names)
                menu.transform.Find(ObfuscatedStrings.GetString(name)).GetComponent<UIButton>().OnClick();
            return true;
        };
    }

    [Fact]
    public void TheFriendListShowsARowForEachServedFriendAndAnOnlineEventChangesItsRow()
    {
        ServeFriends();
        string[] names = null;
        string offline = null, online = null;
        RunGarage(
            () =>
            {
                if (Row("ally") == null)
                    return false;
                names = UnityEngine.Object.FindObjectsOfType<FriendListEntryView>().Select(row => row.nameLabel.text).OrderBy(name => name).ToArray();
                offline = Row("ally").statusLabel.text;
                GameServerStandIn.SendEvent(Social, Event(SocialEventCode.FriendStatusChanged, SocialParameterCode.UserName, "ally", SocialParameterCode.IsOnline, true));
                return true;
            },
            () => (online = Row("ally").statusLabel.text) != offline);
        Assert.Equal(new[] { "ally", "asker", "bother", "sent" }, names);
        Assert.NotEmpty(offline);
        Assert.NotEqual(offline, online);
    }

    [Fact]
    public void ARowsButtonsAcceptDeclineAndCancelInvitesAndItsMenuRemovesTheFriend()
    {
        ServeFriends();
        foreach (byte operation in new byte[] { 1, 2, 3, 5 })
            GameServerStandIn.RegisterResponse(Social, operation, 0, new Dictionary<byte, object>(), null);
        IList<OperationRequest> sent = null;
        RunGarage(
            () =>
            {
                if (Row("ally") == null)
                    return false;
                Click(Row("asker"), "btn_Invite");
                Click(Row("bother"), "btn_Accept");
                Click(Row("sent"), "btn_Accept");
                Click(Row("ally"), "btn_Cancel");
                return true;
            },
            ClickMenu(Robocraft.GUI.PopupMenuType.Friend, 1517036915, 1517033524),
            () =>
            {
                sent = GameServerStandIn.ReceivedRequests(Social);
                return sent.Any(request => request.OperationCode == 3);
            },
            () => Row("asker") != null);
        foreach (var (operation, name) in new[] { (1, "asker"), (2, "bother"), (5, "sent"), (3, "ally") })
            Assert.Contains(sent, request => request.OperationCode == operation && name.Equals(request.Parameters[1]));
        Assert.Null(Row("ally"));
    }

    [Fact]
    public void ANameTypedInTheAddFriendPopupIsInvitedAndAnUnknownOneShowsTheServersText()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object> { { 5, new Friend[0] }, { 9, new Hashtable[0] } }, null);
        GameServerStandIn.RegisterHandler(Social, 0, request => "newpal".Equals(request.Parameters[1])
            ? new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object>
                { { 1, "newpal" }, { 9, new Hashtable { { ObfuscatedStrings.GetString(1517074101), false }, { ObfuscatedStrings.GetString(1517074050), 0 } } } } }
            : new OperationResponse { ReturnCode = 1, DebugMessage = "no such player", Parameters = new Dictionary<byte, object>() });
        Mothership.AddFriendView popup = null;
        UIInput name = null;
        UIButton invite = null;
        GenericTextLabelComponentView error = null;
        string shown = null;
        object[] invited = null;
        RunGarage(
            () =>
            {
                popup = UnityEngine.Object.FindObjectOfType<Mothership.AddFriendView>();
                if (popup == null)
                    return false;
                name = popup.GetComponentInChildren<GenericTextEntryComponentView>().textInput;
                invite = Array.Find(popup.GetComponentsInChildren<Robocraft.GUI.GenericButtonComponentView>(), button => button.button != null).button;
                error = popup.GetComponentInChildren<GenericTextLabelComponentView>(true);
                name.value = "nobody";
                invite.OnClick();
                return true;
            },
            () =>
            {
                if (!error.gameObject.activeSelf)
                    return false;
                shown = error.textLabel.text;
                name.value = "newpal";
                invite.OnClick();
                return true;
            },
            () =>
            {
                invited = GameServerStandIn.ReceivedRequests(Social).Where(request => request.OperationCode == 0).Select(request => request.Parameters[1]).ToArray();
                return !popup.gameObject.activeSelf;
            });
        Assert.Equal("no such player", shown);
        Assert.Equal(new[] { "nobody", "newpal" }, invited);
    }

    [Fact]
    public void TheChatJoinsTheClanChannelSendsToItAndShowsAReceivedMessage()
    {
        string chat = ObfuscatedStrings.GetString(1517074806);
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object> { { 31, "myclan" }, { 32, "" }, { 34, 0 } }, null);
        GameServerStandIn.RegisterResponse(Social, 1, 0, null, null);
        var sent = new List<OperationRequest>();
        GameServerStandIn.RegisterHandler(chat, 2, request =>
        {
            sent.Add(request);
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 0, request.Parameters[0] } } };
        });
        // The block list that an earlier garage visit was served; a blocked author's message is hidden, whatever its case.
        GameStaticState.UnlockedTags = new HashSet<string> { "pest" };
        Localization.Set("MesChannelBroadcastPrefix", "{0} {1}");
        Localization.Set("ChannelBroadcastMessageCBT", "joined");
        Localization.Set("ChannelBroadcastMessageLC", "left");
        UIInput input = null;
        UILabel lines = null;
        string shown = null, joined = null;
        RunGarage(
            () =>
            {
                input = Array.Find(UnityEngine.Object.FindObjectsOfType<ChatInputView>(), view => view.transform.root.name.EndsWith("(Clone)")).input;
                lines = input.transform.parent.GetComponentInChildren<ShowTextOnChatEvent>().GetComponent<UILabel>();
                input.value = "hello";
                input.Submit();
                return true;
            },
            () =>
            {
                if (!GameServerStandIn.ReceivedRequests(Social).Any(request => request.OperationCode == 1 && "myclan".Equals(request.Parameters[(byte)ChatServiceLayer.Photon.ChatParameterCode.ChannelName])))
                    return false;
                input.value = "hello clan";
                input.Submit();
                GameServerStandIn.SendEvent(chat, new EventData
                {
                    Code = (byte)ChatServiceLayer.Photon.ChatEventCode.ChatMessage,
                    Parameters = new Dictionary<byte, object> { { 5, "ally" }, { 2, "hi there" }, { 6, false }, { 12, false }, { 13, false }, { 3, "myclan" }, { 1, (int)ChatColourKey.Clan } }
                });
                GameServerStandIn.SendEvent(chat, new EventData
                {
                    Code = (byte)ChatServiceLayer.Photon.ChatEventCode.PrivateChatMessage,
                    Parameters = new Dictionary<byte, object> { { 5, "Pest" }, { 2, "go away" }, { 6, false }, { 12, false }, { 13, false } }
                });
                return true;
            },
            () =>
            {
                shown = lines.text;
                // A player joining and then one leaving the clan channel are told in it, through the localized broadcast line.
                GameServerStandIn.SendEvent(chat, new EventData
                {
                    Code = (byte)ChatServiceLayer.Photon.ChatEventCode.PlayerJoinedRoom,
                    Parameters = new Dictionary<byte, object> { { 3, "myclan" }, { 22, "newbie" }, { 23, 0 }, { 24, false }, { 25, 0 } }
                });
                return true;
            },
            () =>
            {
                joined = lines.text;
                GameServerStandIn.SendEvent(chat, new EventData
                {
                    Code = (byte)ChatServiceLayer.Photon.ChatEventCode.PlayerLeftRoom,
                    Parameters = new Dictionary<byte, object> { { 3, "myclan" }, { 22, "oldie" } }
                });
                return true;
            });
        Assert.NotEmpty(sent);
        Assert.All(sent, request => Assert.Equal("myclan", request.Parameters[3]));
        Assert.DoesNotContain("go away", shown);
        Assert.Contains("ally", shown);
        Assert.Contains("hi there", shown);
        Assert.Contains("newbie joined", joined);
        Assert.Contains("oldie left", lines.text);
    }

    [Fact]
    public void AnInviteIsAcceptedThePartyLeftFromItsMenuAndANameTypedInTheInviteDialogInvitedOrRefused()
    {
        LobbyPlayer Player(string name) => new LobbyPlayer(name, LobbyPlayer.PlayerReadyState.Ready, new FeatureToggle(false, 0), 0L);
        GameServerStandIn.RegisterResponse(Social, 11, 0, new Dictionary<byte, object>
        {
            { (byte)SocialParameterCode.PlatoonId, "p1" }, { (byte)SocialParameterCode.PlatoonLeader, "boss" },
            { (byte)SocialParameterCode.UserList, new[] { Player("boss"), Player("player") } }
        }, null);
        GameServerStandIn.RegisterResponse(Social, 13, 0, null, null);
        GameServerStandIn.RegisterHandler(Social, 10, request => "ally".Equals(request.Parameters[1])
            ? new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.PlatoonId, "p2" }, { (byte)SocialParameterCode.PlatoonMember, Player("ally") } } }
            : new OperationResponse { ReturnCode = (short)SocialErrorCode.STR_SOCIAL_REASON_USER_DOES_NOT_EXIST, Parameters = new Dictionary<byte, object>() });
        Mothership.PartyMemberClickForwarder ownSlot = null;
        PartyInvitationDialogView dialog = null;
        Mothership.GUI.Party.InvitePlayerToPartyGuiView invite = null;
        bool joined = false, left = false;
        string refused = null;
        object[] invited = null;
        void Invite(string name)
        {
            invite.GetComponentInChildren<UIInput>(true).value = name;
            invite.GetComponentInChildren<UIButton>(true).OnClick();
        }
        try
        {
            RunGarage(
                () =>
                {
                    ownSlot = Array.Find(UnityEngine.Object.FindObjectsOfType<Mothership.PartyMemberClickForwarder>(), slot => slot.index == 1);
                    if (ownSlot == null)
                        return false;
                    dialog = ownSlot.transform.parent.GetComponentInChildren<PartyInvitationDialogView>(true);
                    invite = ownSlot.transform.parent.GetComponentInChildren<Mothership.GUI.Party.InvitePlayerToPartyGuiView>(true);
                    GameServerStandIn.SendEvent(Social, Event(SocialEventCode.PlatoonInviteReceived, SocialParameterCode.InviterName, "boss",
                        SocialParameterCode.UseCustomAvatar, false, SocialParameterCode.AvatarId, 0));
                    return true;
                },
                () => dialog.gameObject.activeSelf,
                () =>
                {
                    dialog.transform.Find("Accept").GetComponent<UIGenericButtonBroadcaster>().OnClick();
                    return true;
                },
                () =>
                {
                    if (!SocialCache.squadRoster.IsGroup())
                        return false;
                    joined = !dialog.gameObject.activeSelf && SocialCache.squadRoster.HasMember("boss");
                    ownSlot.OnClick();
                    return true;
                },
                ClickMenu(Robocraft.GUI.PopupMenuType.Party, 1517042490),
                () =>
                {
                    if (SocialCache.squadRoster.IsGroup())
                        return false;
                    left = true;
                    ownSlot.OnClick();
                    Invite("ghost");
                    return true;
                },
                () =>
                {
                    if (!invite.errorLabel.gameObject.activeSelf)
                        return false;
                    refused = invite.errorLabel.text;
                    Invite("ally");
                    return true;
                },
                () =>
                {
                    invited = GameServerStandIn.ReceivedRequests(Social).Where(request => request.OperationCode == 10).Select(request => request.Parameters[1]).ToArray();
                    return SocialCache.squadRoster.HasMember("ally") && !invite.gameObject.activeSelf;
                });
        }
        finally
        {
            SocialCache.squadRoster = new SquadRoster();
        }
        Assert.True(joined);
        Assert.True(left);
        Assert.Equal(StringTableBase<StringTable>.Instance.GetString(SocialErrorCode.STR_SOCIAL_REASON_USER_DOES_NOT_EXIST.ToString()), refused);
        Assert.Equal(new[] { "ghost", "ally" }, invited);
    }

    [Fact]
    public void ALineTypedBeforeTheChatConnectsIsSentOnceItsChannelIsJoinedAnEmptyLineSendsNothingAndASlashCommandRuns()
    {
        string chat = ObfuscatedStrings.GetString(1517074806);
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object> { { 31, "myclan" }, { 32, "" }, { 34, 0 } }, null);
        GameServerStandIn.RegisterResponse(Social, 1, 0, null, null);
        GameServerStandIn.RegisterResponse(14, 0, new Dictionary<byte, object>(), null);
        var sent = new List<OperationRequest>();
        GameServerStandIn.RegisterHandler(chat, 2, request =>
        {
            sent.Add(request);
            return new OperationResponse { ReturnCode = 0, Parameters = new Dictionary<byte, object> { { 0, request.Parameters[0] } } };
        });
        UIInput input = null;
        bool typedBeforeConnect = false, helpShown = false;
        RunGarage(
            () =>
            {
                input = Array.Find(UnityEngine.Object.FindObjectsOfType<ChatInputView>(), view => view.transform.root.name.EndsWith("(Clone)")).input;
                typedBeforeConnect = !GameServerStandIn.ConnectedApplications().Contains(chat);
                input.value = "early";
                input.Submit();
                return true;
            },
            () =>
            {
                if (sent.Count == 0)
                    return false;
                input.value = "   ";
                input.Submit();
                input.value = "/" + ObfuscatedStrings.GetString(1517072952);
                input.Submit();
                return true;
            },
            () =>
            {
                string joinCommand = ObfuscatedStrings.GetString(1517072841).ToLower();
                helpShown = MessageLog.GetInstance().GetMessages().Any(message => message.ToString().Contains(joinCommand));
                return helpShown;
            });
        Assert.True(typedBeforeConnect);
        Assert.Equal("myclan", Assert.Single(sent).Parameters[3]);
        Assert.Equal("early", sent[0].Parameters[2]);
        Assert.True(helpShown);
    }

    // The garage loads a robot of one cube; the player opens the battle dialogue with its key and picks the normal mode
    // with its key: the robot's CPU lets the mode through, the countdown opens and queues with the served answer.
    [Fact]
    public void TheBattleDialoguesKeyAndTheNormalModesKeyQueueTheServedRobotForANormalBattle()
    {
        var robot = new System.IO.MemoryStream();
        var writer = new System.IO.BinaryWriter(robot);
        writer.Write(1);
        writer.Write(1u);
        writer.Write(new byte[] { 10, 0, 10, 0, 0 });
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "1", new Hashtable() } } } }, null);
        GameServerStandIn.RegisterResponse(16, 0, new Dictionary<byte, object> { { 16, new Dictionary<int, int> { { 1, 10 } } } }, null);
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object>
            { { 45, 7 }, { 49, robot.ToArray() }, { 51, 0 }, { 52, new int[0] }, { 56, new int[0] }, { 59, 1 }, { 60, true } }, null);
        GameServerStandIn.RegisterResponse(134, 0, new Dictionary<byte, object>
        {
            { 152, new Hashtable { { ObfuscatedStrings.GetString(1517058964), true }, { ObfuscatedStrings.GetString(1517058955), 3 }, { ObfuscatedStrings.GetString(1517058926), 1 } } }
        }, null);
        GameServerStandIn.RegisterResponse(0, 0, new Dictionary<byte, object> { { 13, 0 } }, null);
        Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
        string dialogueKey = ObfuscatedStrings.GetString(1517086637), normalKey = ObfuscatedStrings.GetString(1517086565);
        GameSessionState screens = null;
        bool dialogueShown = false, queued = false;
        OperationRequest lobbyRequest = null;
        RunGarage(
            () =>
            {
                screens = TestHost.Build<GameSessionState>();
                if (TestHost.Build<CubeWorld>().GetActiveCount() != 1)
                    return false;
                player.SetButton(dialogueKey, true);
                return true;
            },
            () =>
            {
                player.SetButton(dialogueKey, false);
                dialogueShown = screens.GetCurrentScreen() == GuiScreens.EnterPlanetDialogue;
                player.SetButton(normalKey, true);
                return true;
            },
            () =>
            {
                player.SetButton(normalKey, false);
                if (!TestHost.Build<LobbyService>().IsInQueue())
                    return false;
                queued = true;
                lobbyRequest = GameServerStandIn.ReceivedRequests(null).LastOrDefault(request => request.OperationCode == 0);
                return true;
            });
        Assert.True(dialogueShown);
        Assert.True(queued);
        Assert.Equal(GuiScreens.BattleCountdown, screens.GetCurrentScreen());
        Assert.Equal(GameModeType.Normal, lobbyRequest.Parameters[1]);
    }
}
