using System.Collections.Generic;
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class cch : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    readonly HashSet<int> _detectedOwners = new HashSet<int>();

    OwnerIdMessage _request;

    [Inject]
    public NetworkEventDispatcher Dispatcher { private get; set; }

    public ICommand Inject(object data)
    {
        _request = data as OwnerIdMessage;

        return this;
    }

    public void Execute()
    {
        int ownerId = _request.GetOwnerId();

        if (_detectedOwners.Add(ownerId))
            Dispatcher.SendPayload(NetworkEvent.ConfirmFirstRadarDetection, new PermissionResult(ownerId));
    }
}
