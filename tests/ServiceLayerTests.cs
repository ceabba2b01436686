using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Xunit;

public class ServiceLayerTests
{
    public ServiceLayerTests()
    {
        GameServerStandIn.Clear();
    }

    [Fact]
    public void ARegisteredResponseComesBackParsedIntoTheAnswer()
    {
        DateTime now = new DateTime(2026, 12, 18, 10, 0, 0, DateTimeKind.Utc);
        GameServerStandIn.RegisterResponse(63, 0, new Dictionary<byte, object> { { 71, now.ToFileTimeUtc() } }, null);
        DateTime? answer = null;
        new ServerTimeRequest().SetAnswer(new ServiceAnswer<DateTime>(time => answer = time, failure => throw new Exception("failed"))).Execute();
        UnityEngine.EngineLoop.RunFrame();
        Assert.Equal(now, answer);
    }

    [Fact]
    public void AnUnregisteredOperationReachesTheErrorPath()
    {
        bool succeeded = false;
        ServiceBehaviour failure = null;
        new ServerTimeRequest().SetAnswer(new ServiceAnswer<DateTime>(time => succeeded = true, behaviour => failure = behaviour)).Execute();
        UnityEngine.EngineLoop.RunFrame();
        Assert.False(succeeded);
        Assert.NotNull(failure);
    }

    [Fact]
    public void AnEventThatWasSentReachesItsHandler()
    {
        var friend = new Friend("ally", FriendInviteStatus.InviteSent);
        SocialCache.friends = new List<Friend> { friend };
        new SocialEventListener(new SocialEventBindings());
        ((IEventBus)GlobalEventHub.Instance().GetBus()).agcn();
        GameServerStandIn.SendEvent(new EventData
        {
            Code = (byte)SocialServiceLayer.Photon.SocialEventCode.FriendInviteAccepted,
            Parameters = new Dictionary<byte, object> { { (byte)SocialServiceLayer.Photon.SocialParameterCode.UserName, "ally" } }
        });
        GlobalEventHub.Instance().GetBus().Service();
        Assert.Equal(FriendInviteStatus.Accepted, friend.InviteStatus);
        Assert.True(friend.IsOnline);
    }
}
