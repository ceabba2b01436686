using ExitGames.Client.Photon;
using Services.Web.Photon;
using UnityEngine;

internal sealed class BannedEvent : PhotonEventCodeBase<string>, IEventListener, IEventHandler3<string>
{
    public override WebServicesEventCode GetEventCode()
    {
        return WebServicesEventCode.Banned;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        ErrorReporter2.ShowError(new ErrorDialogData(ObfuscatedStrings.GetString(1517074033), StringTableBase<StringTable>.Instance.GetString("strBanned"), StringTableBase<StringTable>.Instance.GetString("Exit"), Application.Quit), null, true);
    }
}
