/*
 * Handles buying a garage slot. TryPurchase checks the wallet, and RequestPurchase sends a slot
 * request behind a loading screen. The answer callbacks then either register the new slot with the
 * ProfileStore or report the error. The constructor links itself to the garage view and has the
 * container inject its dependencies.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class GaragePurchasePresenter
{
    private Mothership.GarageView _garageView;
    private ProfileStore _walletService;
    private IServiceRequestFactory _requestFactory;
    private LoadingIndicator _loadingOverlay;

    public GaragePurchasePresenter(Mothership.GarageView garageView, IContainer container)
    {
        _garageView = garageView;
        _garageView.garagePurchase = this;
        // Injection is the last step of the constructor, so the injected services are available
        // only once construction finishes.
        container.Inject(this);
    }

    [Inject]
    internal ProfileStore WalletService
    {
        private get { return _walletService; }
        set { _walletService = value; }
    }

    [Inject]
    internal IServiceRequestFactory RequestFactory
    {
        private get { return _requestFactory; }
        set { _requestFactory = value; }
    }

    [Inject]
    internal LoadingIndicator LoadingOverlay
    {
        private get { return _loadingOverlay; }
        set { _loadingOverlay = value; }
    }

    public void TryPurchase()
    {
        // When CanBuySlot is false, nothing happens and no feedback is given.
        if (WalletService.CanBuySlot())
        {
            RequestPurchase();
        }
    }

    public void RequestPurchase()
    {
        // Showing and hiding use the same id, so both the success and the failure callback close
        // the screen opened here.
        LoadingOverlay.ShowLoadingScreen(ObfuscatedStrings.GetString(1517084344), false);

        ISlotRequest request = RequestFactory.Create<ISlotRequest>();
        request.SetAnswer(new ServiceAnswer<SlotInfo>(OnSlotPurchased, OnPurchaseFailed));
        request.Execute();
    }

    private void OnSlotPurchased(SlotInfo slot)
    {
        LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517084344));

        // The new slot starts with no property values, a price of zero and no movement categories.
        // The ProfileStore is then told to select it, refresh and notify.
        ItemSlotData slotData = new ItemSlotData(slot.Number);
        slotData.displayName = slot.Label;
        slotData.propertyValues = new Dictionary<uint, uint>();
        slotData.price = 0u;
        slotData.slotIdentifier = new UniqueSlotIdentifier(slot.SlotIdentifier);
        slotData.movementCategories = new FasterList<MovementCategory>();

        WalletService.AddSlot(slotData);
        WalletService.SetCurrentSlot(slot.Number);
        WalletService.RefreshSlots();
        WalletService.RefreshCurrentSlot();
        WalletService.NotifySlotChanged();
    }

    private void OnPurchaseFailed(ServiceBehaviour behaviour)
    {
        LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517084344));
        ErrorReporter2.ShowError(behaviour, OnErrorAcknowledged);
    }

    private void OnErrorAcknowledged()
    {
        LoadingOverlay.ShowLoadingScreen(ObfuscatedStrings.GetString(1517084344), false);
    }
}
