/*
 * Handles garage slot actions through injected services. It switches the current slot in the
 * ProfileStore and asks the server for a slot's info. It also renames the current slot through a
 * request that keeps a loading screen up while it runs. The constructor fills the services by
 * injection and then registers the controller with the session service.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class GarageController
{
    ProfileStore _inventory;
    GarageSessionService _session;
    IServiceRequestFactory _serviceRequestFactory;
    BlockPool _selection;
    LoadingIndicator _loading;

    public GarageController(IContainer container)
    {
        // Injection must come first, because Session is only set by it and is used on the next
        // line.
        container.Inject<GarageController>(this);
        Session.RegisterController(this);
    }

    [Inject]
    internal ProfileStore Inventory
    {
        private get { return _inventory; }
        set { _inventory = value; }
    }

    [Inject]
    internal GarageSessionService Session
    {
        private get { return _session; }
        set { _session = value; }
    }

    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory
    {
        private get { return _serviceRequestFactory; }
        set { _serviceRequestFactory = value; }
    }

    [Inject]
    internal BlockPool Selection
    {
        private get { return _selection; }
        set { _selection = value; }
    }

    [Inject]
    internal LoadingIndicator Loading
    {
        private get { return _loading; }
        set { _loading = value; }
    }

    public void SelectSlot(uint slotId)
    {
        // Choosing the slot that is already current does nothing, so the load, refresh and notify
        // steps below run only on a real change, in that order.
        if (slotId == Inventory.GetCurrentSlot())
            return;

        Inventory.SetCurrentSlot(slotId);
        Inventory.LoadSlotData();
        Inventory.RefreshView();
        Inventory.NotifySlotChanged();
    }

    public void RequestSlotInfo(uint slotId)
    {
        // The request is sent with no answer attached, so its result is not seen here.
        IInjectableRequest request = ServiceRequestFactory.Create<IInjectableRequest, uint>(slotId);
        request.Execute();
    }

    public void RenameSlot(string name)
    {
        // When the profile store refuses the name, no loading screen is shown and nothing is sent.
        if (!Inventory.TrySetSlotName(name))
            return;

        Loading.ShowLoadingScreen(ObfuscatedStrings.GetString(1517038766), false);

        IRenameSlotRequest request = ServiceRequestFactory.Create<IRenameSlotRequest, IdNamePair>(
            new IdNamePair(Inventory.GetCurrentSlot(), name));
        request.SetAnswer(new ServiceAnswer<string>(new Action<string>(OnRenameSucceeded),
                                                    new Action<ServiceBehaviour>(OnRenameFailed)));
        request.Execute();
    }

    void OnRenameSucceeded(string name)
    {
        Loading.HideLoadingScreen(ObfuscatedStrings.GetString(1517038766));
    }

    void OnRenameFailed(ServiceBehaviour behaviour)
    {
        // The error display gets a callback that shows the same loading screen again; the screen
        // is then hidden either way.
        ErrorReporter2.ShowError(behaviour, () => Loading.ShowLoadingScreen(ObfuscatedStrings.GetString(1517038766), false));
        Loading.HideLoadingScreen(ObfuscatedStrings.GetString(1517038766));
    }
}
