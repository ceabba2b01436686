// Stand-in for the game's servers, in process: it answers what was registered per application and operation code, ignores host names, and sends only the events it is given.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public static class GameServerStandIn
    {
        public const short NotRegisteredReturnCode = -2;

        public const string AnyApplication = "";

        private static readonly object s_lock = new object();
        private static readonly Dictionary<string, Dictionary<byte, Func<OperationRequest, OperationResponse>>> s_handlers = new Dictionary<string, Dictionary<byte, Func<OperationRequest, OperationResponse>>>();
        private static readonly Dictionary<PhotonPeer, string> s_peers = new Dictionary<PhotonPeer, string>();
        private static readonly List<KeyValuePair<string, OperationRequest>> s_received = new List<KeyValuePair<string, OperationRequest>>();

        public static void RegisterResponse(string application, byte operationCode, short returnCode, Dictionary<byte, object> parameters, string debugMessage)
        {
            RegisterHandler(application, operationCode, delegate(OperationRequest request)
            {
                return new OperationResponse
                {
                    ReturnCode = returnCode,
                    DebugMessage = debugMessage,
                    Parameters = parameters != null ? new Dictionary<byte, object>(parameters) : new Dictionary<byte, object>()
                };
            });
        }

        public static void RegisterResponse(byte operationCode, short returnCode, Dictionary<byte, object> parameters, string debugMessage)
        {
            RegisterResponse(AnyApplication, operationCode, returnCode, parameters, debugMessage);
        }

        public static void RegisterHandler(string application, byte operationCode, Func<OperationRequest, OperationResponse> handler)
        {
            lock (s_lock)
            {
                string key = application ?? AnyApplication;
                Dictionary<byte, Func<OperationRequest, OperationResponse>> handlers;
                if (!s_handlers.TryGetValue(key, out handlers))
                {
                    handlers = new Dictionary<byte, Func<OperationRequest, OperationResponse>>();
                    s_handlers.Add(key, handlers);
                }
                handlers[operationCode] = handler;
            }
        }

        public static void RegisterHandler(byte operationCode, Func<OperationRequest, OperationResponse> handler)
        {
            RegisterHandler(AnyApplication, operationCode, handler);
        }

        public static void Unregister(string application, byte operationCode)
        {
            lock (s_lock)
            {
                Dictionary<byte, Func<OperationRequest, OperationResponse>> handlers;
                if (s_handlers.TryGetValue(application ?? AnyApplication, out handlers))
                {
                    handlers.Remove(operationCode);
                }
            }
        }

        public static int SendEvent(string application, EventData eventData)
        {
            List<PhotonPeer> targets = new List<PhotonPeer>();
            lock (s_lock)
            {
                foreach (KeyValuePair<PhotonPeer, string> peer in s_peers)
                {
                    if (string.IsNullOrEmpty(application) || peer.Value == application)
                    {
                        targets.Add(peer.Key);
                    }
                }
            }
            foreach (PhotonPeer peer in targets)
            {
                peer.Deliver(new EventData
                {
                    Code = eventData.Code,
                    Parameters = eventData.Parameters != null ? new Dictionary<byte, object>(eventData.Parameters) : new Dictionary<byte, object>()
                });
            }
            return targets.Count;
        }

        public static int SendEvent(EventData eventData)
        {
            return SendEvent(AnyApplication, eventData);
        }

        public static void DisconnectAll()
        {
            List<PhotonPeer> peers;
            lock (s_lock)
            {
                peers = new List<PhotonPeer>(s_peers.Keys);
            }
            foreach (PhotonPeer peer in peers)
            {
                Detach(peer);
                peer.Deliver(StatusCode.DisconnectByServer);
            }
        }

        public static IList<string> ConnectedApplications()
        {
            lock (s_lock)
            {
                return new List<string>(s_peers.Values);
            }
        }

        public static IList<OperationRequest> ReceivedRequests(string application)
        {
            List<OperationRequest> requests = new List<OperationRequest>();
            lock (s_lock)
            {
                foreach (KeyValuePair<string, OperationRequest> received in s_received)
                {
                    if (string.IsNullOrEmpty(application) || received.Key == application)
                    {
                        requests.Add(received.Value);
                    }
                }
            }
            return requests;
        }

        public static void Clear()
        {
            lock (s_lock)
            {
                s_handlers.Clear();
                s_received.Clear();
            }
        }

        internal static void Attach(PhotonPeer peer, string application)
        {
            lock (s_lock)
            {
                s_peers[peer] = application ?? AnyApplication;
            }
        }

        internal static void Detach(PhotonPeer peer)
        {
            lock (s_lock)
            {
                s_peers.Remove(peer);
            }
        }

        internal static void Receive(PhotonPeer peer, OperationRequest request)
        {
            Func<OperationRequest, OperationResponse> handler = null;
            string application;
            lock (s_lock)
            {
                if (!s_peers.TryGetValue(peer, out application))
                {
                    return;
                }
                s_received.Add(new KeyValuePair<string, OperationRequest>(application, request));
                Dictionary<byte, Func<OperationRequest, OperationResponse>> handlers;
                if (s_handlers.TryGetValue(application, out handlers))
                {
                    handlers.TryGetValue(request.OperationCode, out handler);
                }
                if (handler == null && s_handlers.TryGetValue(AnyApplication, out handlers))
                {
                    handlers.TryGetValue(request.OperationCode, out handler);
                }
            }
            OperationResponse response = null;
            if (handler != null)
            {
                try
                {
                    response = handler(request);
                }
                catch (Exception exception)
                {
                    response = new OperationResponse { ReturnCode = -1, DebugMessage = exception.Message };
                }
            }
            if (response == null)
            {
                response = new OperationResponse
                {
                    ReturnCode = NotRegisteredReturnCode,
                    DebugMessage = "No response registered for operation " + request.OperationCode + " of application '" + application + "'"
                };
            }
            response.OperationCode = request.OperationCode;
            if (response.Parameters == null)
            {
                response.Parameters = new Dictionary<byte, object>();
            }
            peer.Deliver(response);
        }
    }
}
