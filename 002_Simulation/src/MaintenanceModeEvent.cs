using System;
using ExitGames.Client.Photon;

using Services.Web.Photon;

internal sealed class MaintenanceModeEvent : PhotonEventCodeBase<String>, IEventListener, IMessageHandler2<string>, IEventHandler3<string>, ClanComponent
{
    private const byte TimeRemainParameter = 19;

    public override WebServicesEventCode GetEventCode()
    {
        return WebServicesEventCode.MaintenanceMode;
    }


    protected override void OnEventReceived(EventData eventData)
    {
        string timeRemain = (string) eventData.Parameters[TimeRemainParameter];

        Broadcast(timeRemain);
    }
}
