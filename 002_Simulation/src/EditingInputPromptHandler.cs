/// <summary>
/// Turns editing-mode input into a purchase popup: two axes open it on different pages and the quit
/// axis closes it. While it is open keyboard shortcuts are switched off, and the earlier shortcut
/// mode comes back on close, whether from quit or from the popup's own close event.
/// </summary>
internal sealed class EditingInputPromptHandler : Svelto.ES.Legacy.IComponent, IEditingInputHandler, IEditingHandler {

 private ConfirmPopup _popup;

 private OverlayFactory _popupFactory;

 private GameSessionState _shortcutController;

 private IPurchaseFlow _purchaseFlow;

 private ShortCutMode _previousShortCutMode = ShortCutMode.AllShortCuts;

 public EditingInputPromptHandler() {
 }

 [Svelto.IoC.Inject]
 internal OverlayFactory PopupFactory {
  get {
   return this._popupFactory;
  }
  set {
   this._popupFactory = value;
  }
 }

 [Svelto.IoC.Inject]
 internal GameSessionState ShortcutController {
  get {
   return this._shortcutController;
  }
  set {
   this._shortcutController = value;
  }
 }

 [Svelto.IoC.Inject]
 internal IPurchaseFlow PurchaseFlow {
  get {
   return this._purchaseFlow;
  }
  set {
   this._purchaseFlow = value;
  }
 }

 /// <summary>
 /// Axes are checked in order, so only the first non-zero one acts per call.
 /// </summary>
 public void HandleEditingInput(EditingInputState input) {
  if (input[EditingInputAxis.PURCHASE_CRATES] != 0f) {
   this.OpenPurchaseFlow(ObfuscatedStrings.GetString(1517032459));
  } else {
   if (input[EditingInputAxis.PURCHASE_PREMIUM] != 0f) {
    this.OpenPurchaseFlow(ObfuscatedStrings.GetString(1517033457));
   } else {
    if (input[EditingInputAxis.QUIT] != 0f) {
     this.ClosePopup();
    }
   }
  }
 }

 public void OpenPurchaseFlow(string page) {
  // A second request while the popup is open closes it instead, so the purchase axes toggle it.
  if (this._popup != null && this._popup.IsOpen()) {
   this.ClosePopup();
   return;
  }
  // On macOS and Linux players the page needs an active Steam session with the overlay enabled;
  // otherwise an error dialog is shown and shortcuts stay unchanged.
  if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer) {
   if (!IAuthenticationState.GetInstance().IsSteamSession() || !Steamworks.SteamUtils.IsOverlayEnabled()) {
    ErrorReporter2.ShowError(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517033432)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517033406)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517033376))), null, true);
    return;
   }
  }
  this._previousShortCutMode = this.ShortcutController.GetShortCutMode();
  this.ShortcutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
  // The popup is created once and reused on later openings.
  if (this._popup == null) {
   this._popup = this.PopupFactory.CreateOverlay();
  }
  this._popup.AddCloseListener(new System.Action(this.ClosePopup));
  this._popup.Open(page);
 }

 private void ClosePopup() {
  if (this._popup != null && this._popup.IsOpen()) {
   this.ShortcutController.SetShortCutMode(this._previousShortCutMode);
   this._popup.Close();
   this._popup.RemoveCloseListener(new System.Action(this.ClosePopup));
  }
 }
}
