using ExitGames.Client.Photon;
using Services.Web.Photon;
using UnityEngine;

internal sealed class DuplicateLoginEvent : PhotonEventCodeBase<string>, IEventListener, IEventHandler3<string>
{
    public override WebServicesEventCode GetEventCode()
    {
        return WebServicesEventCode.DuplicateLogin;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        ErrorReporter2.ShowError(new ErrorDialogData(ObfuscatedStrings.GetString(1517074033), StringTableBase<StringTable>.Instance.GetString("strDuplicateLogin"), StringTableBase<StringTable>.Instance.GetString("Exit"), Application.Quit), null, true);
    }
}
