using System;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using UnityEngine;
using Xunit;

public class SocialTests
{
    static readonly string Social = ObfuscatedStrings.GetString(1517151164);

    // Runs each step on its own frame of the garage scene, from EditorContext's start.
    sealed class Steps : MonoBehaviour
    {
        internal static Queue<Action> queue = new Queue<Action>();

        void Update()
        {
            if (queue.Count > 0)
                queue.Dequeue()();
        }
    }

    static string RunGarage(int frames, params Action[] steps)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Authentication.User.Instance().Username = "me";
            Steps.queue = new Queue<Action>(steps);
            new GameObject("Steps").AddComponent<Steps>();
            Program.RunScene(new[] { "EditorContext" }, frames);
        }
        finally
        {
            Console.SetOut(console);
            EngineLoop.Reset();
            GameServerStandIn.Clear();
            SocialCache.friends = null;
        }
        return output.ToString();
    }

    static void Wait() { }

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
        RunGarage(10, Wait, Wait, Wait,
            () =>
            {
                view = Array.Find(UnityEngine.Object.FindObjectsOfType<FriendListView>(), found => found.FriendList != null);
                list = view.FriendList;
                statusBefore = list.ConvertKeyToType<ComponentViewData>(1).statusText;
                GameServerStandIn.SendEvent(Social, Event(SocialEventCode.FriendStatusChanged, SocialParameterCode.UserName, "ally", SocialParameterCode.IsOnline, true));
            },
            () =>
            {
                asker = list.ConvertKeyToType<ComponentViewData>(0).friend;
                view.Listen(new Robocraft.GUI.GenericComponentMessage(Robocraft.GUI.MessageType.ButtonWithinListClicked, string.Empty, string.Empty,
                    new FriendListEntryDataContainer(null, asker, "btn_Invite")));
            });
        Assert.Equal(2, list.GetPriority());
        var ally = list.ConvertKeyToType<ComponentViewData>(0);
        Assert.Equal("ally", ally.name);
        Assert.Equal(1, ally.statusIndex);
        Assert.NotEqual(statusBefore, ally.statusText);
        Assert.Equal(FriendInviteStatus.Accepted, asker.InviteStatus);
    }
}
