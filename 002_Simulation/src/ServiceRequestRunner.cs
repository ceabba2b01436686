/*
 * Runs one item-list service request at a time and discards answers from superseded requests. Each
 * SendRequest raises a numeric tag and binds it into the answer callbacks, and complete and failed
 * act only while that tag is still current. An answer arriving after CancelRequest or a newer send
 * is therefore ignored. IsBusy stays true until the current request answers or is cancelled.
 */
using System;
using Svelto.ServiceLayer;

internal sealed class ServiceRequestRunner
{
    IServiceRequestFactory _serviceFactory;
    Action<ItemListDeserializer> okCallback;
    Action<ServiceBehaviour> errorCallback;
    bool _requestProcessing;
    uint _tag;

    public ServiceRequestRunner(IServiceRequestFactory serviceFactory)
    {
        _serviceFactory = serviceFactory;
        processing(false);
    }

    void processing(bool value)
    {
        _requestProcessing = value;
    }

    public bool IsBusy()
    {
        return _requestProcessing;
    }

    void tag(uint value)
    {
        _tag = value;
    }

    public uint GetRequestId()
    {
        return _tag;
    }

    public void SendRequest(ItemFilterState p, Action<ItemListDeserializer> success, Action<ServiceBehaviour> failure)
    {
        okCallback = success;
        errorCallback = failure;

        processing(true);
        uint tag;
        // The local copy fixes this request's tag inside the lambdas below, so later tag changes
        // don't alter it.
        this.tag(tag = GetRequestId() + 1);

        var request = _serviceFactory.Create<ISaveDataHandler, ItemFilterState>(p);
        request.SetAnswer(new ServiceAnswer<ItemListDeserializer>(s => complete(s, tag), b => failed(b, tag)));
        request.Execute();
    }

    public void CancelRequest()
    {
        processing(false);
        tag(GetRequestId() + 1);
    }

    void complete(ItemListDeserializer b, uint tag)
    {
        if (tag != GetRequestId()) return;

        processing(false);

        okCallback(b);
    }

    void failed(ServiceBehaviour b, uint tag)
    {
        if (tag != GetRequestId()) return;

        processing(false);

        errorCallback(b);
    }
}
