// Stand-in for the Photon client's PhotonPeer: it talks to the in-process GameServerStandIn, never to a socket.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        private static readonly Dictionary<Type, byte> s_registeredTypes = new Dictionary<Type, byte>();
        private static readonly Dictionary<Type, SerializeMethod> s_serializers = new Dictionary<Type, SerializeMethod>();
        private static readonly Dictionary<byte, DeserializeMethod> s_deserializers = new Dictionary<byte, DeserializeMethod>();

        private readonly Queue<OperationRequest> _outgoing = new Queue<OperationRequest>();
        private readonly Queue<object> _incoming = new Queue<object>();
        private readonly object _lock = new object();

        public PhotonPeer(ConnectionProtocol protocolType)
        {
            UsedProtocol = protocolType;
            PeerState = PeerStateValue.Disconnected;
            DisconnectTimeout = 10000;
            TimePingInterval = 1000;
            ChannelCount = 2;
            DebugOut = DebugLevel.ERROR;
        }

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) : this(protocolType)
        {
            Listener = listener;
        }

        public IPhotonPeerListener Listener { get; set; }

        public ConnectionProtocol UsedProtocol { get; private set; }

        public PeerStateValue PeerState { get; private set; }

        public string ServerAddress { get; private set; }

        public string AppId { get; private set; }

        public int DisconnectTimeout { get; set; }

        public int TimePingInterval { get; set; }

        public byte ChannelCount { get; set; }

        public int SentCountAllowance { get; set; }

        public DebugLevel DebugOut { get; set; }

        public int RoundTripTime
        {
            get { return 0; }
        }

        public int QueuedIncomingCommands
        {
            get { lock (_lock) { return _incoming.Count; } }
        }

        public int QueuedOutgoingCommands
        {
            get { lock (_lock) { return _outgoing.Count; } }
        }

        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            lock (s_registeredTypes)
            {
                if (s_registeredTypes.ContainsKey(customType) || s_deserializers.ContainsKey(code))
                {
                    return false;
                }
                s_registeredTypes.Add(customType, code);
                s_serializers.Add(customType, serializeMethod);
                s_deserializers.Add(code, constructor);
                return true;
            }
        }

        public virtual bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected)
            {
                return false;
            }
            ServerAddress = serverAddress;
            AppId = applicationName;
            PeerState = PeerStateValue.Connecting;
            GameServerStandIn.Attach(this, applicationName);
            Deliver(StatusCode.Connect);
            return true;
        }

        public virtual void Disconnect()
        {
            if (PeerState == PeerStateValue.Disconnected)
            {
                return;
            }
            PeerState = PeerStateValue.Disconnecting;
            GameServerStandIn.Detach(this);
            lock (_lock)
            {
                _outgoing.Clear();
            }
            Deliver(StatusCode.Disconnect);
        }

        public virtual void StopThread()
        {
            Disconnect();
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            return OpCustom(customOpCode, customOpParameters, sendReliable, 0, false);
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId)
        {
            return OpCustom(customOpCode, customOpParameters, sendReliable, channelId, false);
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId, bool encrypt)
        {
            return OpCustom(new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters }, sendReliable, channelId, encrypt);
        }

        public virtual bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt)
        {
            if (PeerState != PeerStateValue.Connected || operationRequest == null)
            {
                return false;
            }
            lock (_lock)
            {
                _outgoing.Enqueue(operationRequest);
            }
            return true;
        }

        public virtual bool SendOperation(byte operationCode, Dictionary<byte, object> operationParameters, bool sendReliable, byte channelId)
        {
            return OpCustom(operationCode, operationParameters, sendReliable, channelId, false);
        }

        public virtual bool SendOutgoingCommands()
        {
            while (true)
            {
                OperationRequest request;
                lock (_lock)
                {
                    if (_outgoing.Count == 0)
                    {
                        return false;
                    }
                    request = _outgoing.Dequeue();
                }
                GameServerStandIn.Receive(this, request);
            }
        }

        public virtual bool DispatchIncomingCommands()
        {
            object item;
            lock (_lock)
            {
                if (_incoming.Count == 0)
                {
                    return false;
                }
                item = _incoming.Dequeue();
            }
            if (item is StatusCode)
            {
                StatusCode status = (StatusCode)item;
                if (status == StatusCode.Connect)
                {
                    PeerState = PeerStateValue.Connected;
                }
                else if (status == StatusCode.Disconnect || status == StatusCode.DisconnectByServer || status == StatusCode.DisconnectByServerLogic || status == StatusCode.DisconnectByServerUserLimit || status == StatusCode.TimeoutDisconnect)
                {
                    PeerState = PeerStateValue.Disconnected;
                }
                if (Listener != null)
                {
                    Listener.OnStatusChanged(status);
                }
            }
            else if (item is OperationResponse)
            {
                if (Listener != null)
                {
                    Listener.OnOperationResponse((OperationResponse)item);
                }
            }
            else if (item is EventData)
            {
                if (Listener != null)
                {
                    Listener.OnEvent((EventData)item);
                }
            }
            lock (_lock)
            {
                return _incoming.Count > 0;
            }
        }

        public virtual void Service()
        {
            while (DispatchIncomingCommands())
            {
            }
            SendOutgoingCommands();
        }

        internal void Deliver(object item)
        {
            lock (_lock)
            {
                _incoming.Enqueue(item);
            }
        }
    }
}
