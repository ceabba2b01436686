using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.Tasks;

internal abstract class IEventBus : IPhotonPeerListener, IReadOnlyBus
{
    public static string ServerAddress = "localhost:4530";

    private readonly PhotonPeer _peer;

    private readonly bool _sendReliable;

    private readonly Queue<NetworkTaskBase> _pendingRequests = new Queue<NetworkTaskBase>();

    private readonly Dictionary<byte, Queue<NetworkTaskBase>> _requestsInFlight = new Dictionary<byte, Queue<NetworkTaskBase>>();

    private readonly List<PhotonEventRouterBase> _eventRouters = new List<PhotonEventRouterBase>();

    private readonly SmartWeakEvent.FastSmartWeakEvent<EventHandler> _connectionLost = new SmartWeakEvent.FastSmartWeakEvent<EventHandler>();

    private readonly SmartWeakEvent.FastSmartWeakEvent<EventHandler> _connectionMade = new SmartWeakEvent.FastSmartWeakEvent<EventHandler>();

    private bool _typesRegistered;

    private bool _connecting;

    private bool _connected;

    private bool _servicing;

    private bool _pumping;

    private int _pumpedFrame;

    private int _pumpGeneration;

    protected IEventBus(ConnectionProtocol protocol, bool sendReliable)
    {
        _peer = new PhotonPeer(this, protocol);
        _sendReliable = sendReliable;
    }

    public bool IsActive()
    {
        return _connected;
    }

    public void RegisterEventBroadcastListener(PhotonEventRouterBase router)
    {
        if (!_eventRouters.Contains(router))
        {
            _eventRouters.Add(router);
        }
    }

    public void AddListener(BusMessage message)
    {
        NetworkTaskBase request = message.Request;
        if (_pendingRequests.Count >= GetMaxQueuedMessages())
        {
            request.OnSendFailed(new Exception(ServiceName()));
            return;
        }
        _pendingRequests.Enqueue(request);
        agcn();
    }

    public void agcn()
    {
        if (!_connected && !_connecting)
        {
            agcp();
        }
        else
        {
            StartPump();
        }
        SendPendingRequests();
        Service();
    }

    public void agcp()
    {
        if (_connected || _connecting)
        {
            return;
        }
        if (!_typesRegistered)
        {
            _typesRegistered = true;
            RegisterSerializableTypes();
        }
        _peer.DisconnectTimeout = GetTimeoutMilliseconds();
        _peer.TimePingInterval = GetPingIntervalMilliseconds();
        _peer.ChannelCount = (byte)Math.Max(1, GetChannelCount());
        _connecting = _peer.Connect(ServerAddress, ServiceName());
        if (!_connecting)
        {
            FailAll(new Exception(ServiceName()));
            return;
        }
        StartPump();
    }

    public void Clear()
    {
        _pendingRequests.Clear();
        _requestsInFlight.Clear();
        _eventRouters.Clear();
        if (_connected || _connecting)
        {
            _peer.Disconnect();
            Service();
        }
    }

    public bool IsConnectedOrConnecting()
    {
        return _connected || _connecting;
    }

    public SmartWeakEvent.FastSmartWeakEvent<EventHandler> agch()
    {
        return _connectionLost;
    }

    public SmartWeakEvent.FastSmartWeakEvent<EventHandler> agcf()
    {
        return _connectionMade;
    }

    public bool agca(OperationRequest request, bool encrypt)
    {
        if (!_connected)
        {
            return false;
        }
        bool sent = _peer.OpCustom(request, _sendReliable, DefaultChannel(), encrypt);
        Service();
        return sent;
    }

    public void Dispatch<TEventListener, TEventData>(TEventData eventData)
    {
        for (int i = 0; i < _eventRouters.Count; i++)
        {
            if (_eventRouters[i].HasListener(typeof(TEventListener)))
            {
                _eventRouters[i].DispatchToListener<TEventListener, TEventData>(eventData);
                return;
            }
        }
        throw new Exception(ServiceName());
    }

    public void Service()
    {
        if (_servicing)
        {
            return;
        }
        _servicing = true;
        try
        {
            _peer.Service();
        }
        finally
        {
            _servicing = false;
        }
    }

    public virtual void DebugReturn(DebugLevel level, string message)
    {
        if (level == DebugLevel.ERROR)
        {
            Utility.Console.LogError(message, false);
        }
        else if (level == DebugLevel.WARNING)
        {
            Utility.Console.LogWarning(message);
        }
        else
        {
            Utility.Console.Log(message);
        }
    }

    public virtual void OnStatusChanged(StatusCode statusCode)
    {
        if (statusCode == StatusCode.Connect)
        {
            _connecting = false;
            _connected = true;
            OnStartup();
            _connectionMade.Raise(this, EventArgs.Empty);
            SendPendingRequests();
            return;
        }
        if (statusCode == StatusCode.Disconnect || statusCode == StatusCode.DisconnectByServer || statusCode == StatusCode.DisconnectByServerLogic || statusCode == StatusCode.DisconnectByServerUserLimit || statusCode == StatusCode.TimeoutDisconnect || statusCode == StatusCode.ExceptionOnConnect || statusCode == StatusCode.Exception)
        {
            bool wasOnline = _connected || _connecting;
            _connecting = false;
            _connected = false;
            FailAll(new Exception(ServiceName() + statusCode));
            if (wasOnline)
            {
                _connectionLost.Raise(this, EventArgs.Empty);
            }
            return;
        }
        DebugReturn(DebugLevel.WARNING, ServiceName() + ": " + statusCode);
    }

    public virtual void OnOperationResponse(OperationResponse operationResponse)
    {
        Queue<NetworkTaskBase> requests;
        if (!_requestsInFlight.TryGetValue(operationResponse.OperationCode, out requests) || requests.Count == 0)
        {
            DebugReturn(DebugLevel.WARNING, ServiceName() + operationResponse.OperationCode);
            return;
        }
        NetworkTaskBase request = requests.Dequeue();
        try
        {
            request.OnOperationResponse(operationResponse);
        }
        catch (Exception exception)
        {
            request.OnSendFailed(exception);
        }
    }

    public virtual void OnEvent(EventData eventData)
    {
        for (int i = 0; i < _eventRouters.Count; i++)
        {
            try
            {
                if (_eventRouters[i].RouteEvent(eventData))
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                Utility.Console.LogException(exception);
                return;
            }
        }
        DebugReturn(DebugLevel.WARNING, ServiceName() + eventData.Code);
    }

    protected virtual void RegisterSerializableTypes()
    {
    }

    protected virtual void OnStartup()
    {
    }

    protected virtual string GetAppId()
    {
        return string.Empty;
    }

    protected virtual string ServiceName()
    {
        return GetType().Name;
    }

    protected virtual string GetAppVersion()
    {
        return string.Empty;
    }

    protected virtual string GetRegion()
    {
        return string.Empty;
    }

    protected virtual int GetMaxQueuedMessages()
    {
        return 100;
    }

    protected virtual int GetMessageBufferSize()
    {
        return 200;
    }

    protected virtual int GetTimeoutMilliseconds()
    {
        return 30000;
    }

    protected virtual int GetMaxSendAttempts()
    {
        return 1;
    }

    protected virtual int GetChannelCount()
    {
        return 1;
    }

    protected virtual float GetDefaultDelay()
    {
        return 0f;
    }

    protected virtual byte DefaultChannel()
    {
        return 0;
    }

    protected virtual byte GetMaxPriority()
    {
        return 1;
    }

    protected virtual int GetPingIntervalMilliseconds()
    {
        return 10000;
    }

    private void SendPendingRequests()
    {
        while (_connected && _pendingRequests.Count > 0)
        {
            NetworkTaskBase request = _pendingRequests.Dequeue();
            OperationRequest operation;
            byte requestChannel;
            try
            {
                operation = request.GetOperationRequest(out requestChannel);
            }
            catch (Exception exception)
            {
                request.OnSendFailed(exception);
                continue;
            }
            byte channel = (byte)Math.Min(requestChannel, _peer.ChannelCount - 1);
            if (!_peer.OpCustom(operation, _sendReliable, channel, false))
            {
                request.OnSendFailed(new Exception(ObfuscatedStrings.GetString(1517074830) + ServiceName()));
                continue;
            }
            Queue<NetworkTaskBase> requests;
            if (!_requestsInFlight.TryGetValue(operation.OperationCode, out requests))
            {
                requests = new Queue<NetworkTaskBase>();
                _requestsInFlight.Add(operation.OperationCode, requests);
            }
            requests.Enqueue(request);
            request.OnSent();
        }
    }

    private void FailAll(Exception exception)
    {
        List<NetworkTaskBase> failed = new List<NetworkTaskBase>(_pendingRequests);
        foreach (Queue<NetworkTaskBase> requests in _requestsInFlight.Values)
        {
            failed.AddRange(requests);
        }
        _pendingRequests.Clear();
        _requestsInFlight.Clear();
        for (int i = 0; i < failed.Count; i++)
        {
            failed[i].OnSendFailed(exception);
        }
    }

    private void StartPump()
    {
        if (_pumping && UnityEngine.Time.frameCount - _pumpedFrame <= 1 && UnityEngine.Time.frameCount >= _pumpedFrame)
        {
            return;
        }
        _pumping = true;
        _pumpedFrame = UnityEngine.Time.frameCount;
        TaskRunner.Instance.Run(Pump(++_pumpGeneration));
    }

    private IEnumerator Pump(int generation)
    {
        while ((_connected || _connecting) && generation == _pumpGeneration)
        {
            _pumpedFrame = UnityEngine.Time.frameCount;
            Service();
            yield return null;
        }
        if (generation == _pumpGeneration)
        {
            _pumping = false;
        }
    }
}
