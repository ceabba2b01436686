/*
 * When a friend action is confirmed, shows an info dialogue built from four localized texts.
 */
using Svelto.IoC;

internal sealed class ConfirmPopupPresenter : FriendsServiceBase
{
    [Inject]
    internal InfoDialogueScreen DialogService { private get; set; }

    protected override void OnFriendConfirmed(string args)
    {
        // Confirming calls SendFriendRequest with the same args; the second callback is empty, so
        // cancelling does nothing further.
        ErrorDialogData alertData = new ErrorDialogData(
            Localization.Get(ObfuscatedStrings.GetString(1517038681)),
            Localization.Get(ObfuscatedStrings.GetString(1517038652)),
            Localization.Get(ObfuscatedStrings.GetString(1517075777)),
            Localization.Get(ObfuscatedStrings.GetString(1517074627)),
            () => SendFriendRequest(args),
            () => { });
        DialogService.ShowInfo(alertData);
    }
}
