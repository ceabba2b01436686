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
        Authentication.User.Instance().Username = "me";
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

    [Fact]
    public void TheFriendListShowsTheServedFriendsAndFollowsTheirStatus()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object>
        {
            { 5, new[] { new Friend("ally", FriendInviteStatus.Accepted), new Friend("asker", FriendInviteStatus.InvitePending) } },
            { 9, new Hashtable[0] }
        }, null);
        GameServerStandIn.RegisterResponse(Social, 1, 0, new Dictionary<byte, object> { { 2, false } }, null);
        FriendListView view = null;
        FriendListPresenter list = null;
        string statusBefore = null;
        Friend asker = null;
        RunGarage(
            () =>
            {
                view = Array.Find(UnityEngine.Object.FindObjectsOfType<FriendListView>(), found => found.FriendList != null && found.FriendList.GetPriority() == 2);
                if (view == null)
                    return false;
                list = view.FriendList;
                statusBefore = list.ConvertKeyToType<ComponentViewData>(1).statusText;
                GameServerStandIn.SendEvent(Social, Event(SocialEventCode.FriendStatusChanged, SocialParameterCode.UserName, "ally", SocialParameterCode.IsOnline, true));
                return true;
            },
            () =>
            {
                asker = list.ConvertKeyToType<ComponentViewData>(0).friend;
                view.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonWithinListClicked, string.Empty, string.Empty,
                    new FriendListEntryDataContainer(null, asker, "btn_Invite")));
                return true;
            },
            () => asker.InviteStatus == FriendInviteStatus.Accepted);
        Assert.Equal(2, list.GetPriority());
        var ally = list.ConvertKeyToType<ComponentViewData>(0);
        Assert.Equal("ally", ally.name);
        Assert.Equal(1, ally.statusIndex);
        Assert.NotEqual(statusBefore, ally.statusText);
        Assert.Equal(FriendInviteStatus.Accepted, asker.InviteStatus);
    }

    [Fact]
    public void AFriendInviteIsSentAndDecliningAndCancellingInvitesSendTheirRequestsAndUpdateTheList()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object>
        {
            { 5, new[] { new Friend("ally", FriendInviteStatus.Accepted), new Friend("asker", FriendInviteStatus.InvitePending) } },
            { 9, new Hashtable[0] }
        }, null);
        GameServerStandIn.RegisterResponse(Social, 1, 0, new Dictionary<byte, object> { { 2, false } }, null);
        GameServerStandIn.RegisterResponse(Social, 0, 0, new Dictionary<byte, object>
            { { 1, "newpal" }, { 9, new Hashtable { { ObfuscatedStrings.GetString(1517074101), false }, { ObfuscatedStrings.GetString(1517074050), 0 } } } }, null);
        foreach (byte operation in new byte[] { 2, 5 })
            GameServerStandIn.RegisterResponse(Social, operation, 0, new Dictionary<byte, object>(), null);
        FriendListView view = null;
        Mothership.AddFriendView popup = null;
        Friend invited = null;
        IList<OperationRequest> sent = null;
        void Click(string name, string button) => view.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonWithinListClicked, string.Empty, string.Empty,
            new FriendListEntryDataContainer(null, SocialCache.friends.Find(friend => friend.Name == name), button)));
        RunGarage(
            () =>
            {
                view = Array.Find(UnityEngine.Object.FindObjectsOfType<FriendListView>(), found => found.FriendList != null && found.FriendList.GetPriority() == 2);
                popup = UnityEngine.Object.FindObjectOfType<Mothership.AddFriendView>();
                if (view == null || popup == null)
                    return false;
                popup.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.TextEntryChanged, string.Empty, ObfuscatedStrings.GetString(1517030448), new StringDataContainer("newpal")));
                popup.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517030610)));
                return true;
            },
            () =>
            {
                invited = SocialCache.friends.Find(friend => friend.Name == "newpal");
                if (invited == null)
                    return false;
                Click("asker", "btn_Accept");
                Click("newpal", "btn_Accept");
                return true;
            },
            () =>
            {
                sent = GameServerStandIn.ReceivedRequests(Social);
                return view.FriendList.GetPriority() == 1;
            });
        Assert.Contains(sent, request => request.OperationCode == 0 && "newpal".Equals(request.Parameters[1]));
        Assert.Equal(FriendInviteStatus.InviteSent, invited.InviteStatus);
        Assert.Contains(sent, request => request.OperationCode == 2 && "asker".Equals(request.Parameters[1]));
        Assert.Contains(sent, request => request.OperationCode == 5 && "newpal".Equals(request.Parameters[1]));
        Assert.Equal("ally", view.FriendList.ConvertKeyToType<ComponentViewData>(0).name);
    }

    [Fact]
    public void InvitingAnUnknownNameShowsTheServersErrorOnThePopup()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object> { { 5, new Friend[0] }, { 9, new Hashtable[0] } }, null);
        GameServerStandIn.RegisterResponse(Social, 0, 1, new Dictionary<byte, object>(), "no such player");
        GenericTextLabelComponentView label = null;
        RunGarage(
            () =>
            {
                var popup = UnityEngine.Object.FindObjectOfType<Mothership.AddFriendView>();
                if (popup == null)
                    return false;
                popup.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.TextEntryChanged, string.Empty, ObfuscatedStrings.GetString(1517030448), new StringDataContainer("nobody")));
                popup.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517030610)));
                label = popup.GetComponentInChildren<GenericTextLabelComponentView>(true);
                return true;
            },
            () => label.gameObject.activeSelf);
        Assert.Equal("no such player", label.textLabel.text);
    }

    [Fact]
    public void RemovingAFriendFromItsMenuSendsTheRemoveRequestAndTheFriendLeavesTheList()
    {
        GameServerStandIn.RegisterResponse(Social, 4, 0, new Dictionary<byte, object>
            { { 5, new[] { new Friend("ally", FriendInviteStatus.Accepted), new Friend("pal", FriendInviteStatus.Accepted) } }, { 9, new Hashtable[0] } }, null);
        GameServerStandIn.RegisterResponse(Social, 3, 0, new Dictionary<byte, object>(), null);
        FriendListView view = null;
        Robocraft.GUI.GenericPopupMenuView menu = null;
        IList<OperationRequest> sent = null;
        string[] left = null;
        RunGarage(
            () =>
            {
                view = Array.Find(UnityEngine.Object.FindObjectsOfType<FriendListView>(), found => found.FriendList != null && found.FriendList.GetPriority() == 2);
                if (view == null)
                    return false;
                // The row's cancel button, clicked as NGUI clicks it.
                var button = new GameObject("btn_Cancel").AddComponent<UIButton>();
                EventDelegate.Add(button.onClick, () => view.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonWithinListClicked, string.Empty, string.Empty,
                    new FriendListEntryDataContainer(null, SocialCache.friends.Find(friend => friend.Name == "ally"), "btn_Cancel"))));
                button.OnClick();
                return true;
            },
            () =>
            {
                menu = Array.Find(UnityEngine.Object.FindObjectsOfType<Robocraft.GUI.GenericPopupMenuView>(), found => found.popupMenu == Robocraft.GUI.PopupMenuType.Friend);
                if (menu == null || !menu.gameObject.activeSelf)
                    return false;
                menu.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517036915)));
                menu.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517033524)));
                return true;
            },
            () =>
            {
                sent = GameServerStandIn.ReceivedRequests(Social);
                left = SocialCache.friends.Select(friend => friend.Name).ToArray();
                return left.Length == 1;
            });
        Assert.Contains(sent, request => request.OperationCode == 3 && "ally".Equals(request.Parameters[1]));
        Assert.Equal(new[] { "pal" }, left);
        Assert.False(menu.gameObject.activeSelf);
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
        UIInput input = null;
        UILabel lines = null;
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
                return true;
            });
        Assert.NotEmpty(sent);
        Assert.All(sent, request => Assert.Equal("myclan", request.Parameters[3]));
        Assert.Contains("ally", lines.text);
        Assert.Contains("hi there", lines.text);
    }

    [Fact]
    public void APartyInviteIsSentAnInviteAcceptedAndThePartyLeft()
    {
        LobbyPlayer Player(string name) => new LobbyPlayer(name, LobbyPlayer.PlayerReadyState.Ready, new FeatureToggle(false, 0), 0L);
        GameServerStandIn.RegisterResponse(Social, 11, 0, new Dictionary<byte, object>
        {
            { (byte)SocialParameterCode.PlatoonId, "p1" }, { (byte)SocialParameterCode.PlatoonLeader, "boss" },
            { (byte)SocialParameterCode.UserList, new[] { Player("boss"), Player("me") } }
        }, null);
        GameServerStandIn.RegisterResponse(Social, 13, 0, null, null);
        GameServerStandIn.RegisterResponse(Social, 10, 0, new Dictionary<byte, object> { { (byte)SocialParameterCode.PlatoonId, "p2" }, { (byte)SocialParameterCode.PlatoonMember, Player("ally") } }, null);
        Mothership.PartyMemberClickForwarder[] slots = null;
        PartyInvitationDialogView dialog = null;
        Mothership.GUI.Party.InvitePlayerToPartyGuiView invite = null;
        bool joined = false, left = false, invited = false;
        try
        {
            RunGarage(
                () =>
                {
                    slots = UnityEngine.Object.FindObjectsOfType<Mothership.PartyMemberClickForwarder>();
                    if (slots.Length == 0)
                        return false;
                    dialog = slots[0].transform.parent.GetComponentInChildren<PartyInvitationDialogView>(true);
                    invite = slots[0].transform.parent.GetComponentInChildren<Mothership.GUI.Party.InvitePlayerToPartyGuiView>(true);
                    GameServerStandIn.SendEvent(Social, Event(SocialEventCode.PlatoonInviteReceived, SocialParameterCode.InviterName, "boss",
                        SocialParameterCode.UseCustomAvatar, false, SocialParameterCode.AvatarId, 0));
                    return true;
                },
                () =>
                {
                    if (!dialog.gameObject.activeSelf)
                        return false;
                    dialog.Listen(ButtonType.AcceptPlatoonInvite);
                    return true;
                },
                () =>
                {
                    if (!SocialCache.squadRoster.IsGroup())
                        return false;
                    joined = !dialog.gameObject.activeSelf && SocialCache.squadRoster.HasMember("boss");
                    Array.Find(slots, slot => slot.index == 1).OnClick();
                    Array.Find(UnityEngine.Object.FindObjectsOfType<Robocraft.GUI.GenericPopupMenuView>(), menu => menu.popupMenu == Robocraft.GUI.PopupMenuType.Party).Listen(new Robocraft.GUI.GenericComponentMessage(
                        Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517042490)));
                    return true;
                },
                () =>
                {
                    if (SocialCache.squadRoster.IsGroup())
                        return false;
                    left = true;
                    Array.Find(slots, slot => slot.index == 1).OnClick();
                    invite.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.TextEntryChanged, string.Empty, ObfuscatedStrings.GetString(1517030448), new StringDataContainer("ally")));
                    invite.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonClicked, string.Empty, ObfuscatedStrings.GetString(1517038367)));
                    return true;
                },
                () =>
                {
                    if (!SocialCache.squadRoster.HasMember("ally") || invite.gameObject.activeSelf)
                        return false;
                    invited = GameServerStandIn.ReceivedRequests(Social).Any(request => request.OperationCode == 10 && "ally".Equals(request.Parameters[1]));
                    return true;
                });
        }
        finally
        {
            SocialCache.squadRoster = new SquadRoster();
        }
        Assert.True(joined);
        Assert.True(left);
        Assert.True(invited);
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
