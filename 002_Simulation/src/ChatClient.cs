/*
 * Chat connection over TCP that turns incoming chat events into message objects for registered
 * listeners, and tracks outgoing chat sends until the server replies. Listeners are held as weak
 * references in one set that both dispatch methods walk; dead references are logged and skipped,
 * not removed. SendChatMessage sends operation 2 tagged with a new GUID string and stores a
 * callback under that string. OnOperationResponse finds the callback by the string in parameter 0,
 * runs it through CompleteSend and drops it. All other responses and event codes go to the base
 * class.
 */
using System;
using System.Collections.Generic;
using ChatServiceLayer;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;

internal sealed class ChatClient : IEventBus, IMessageRegistry
{
    /// <summary>
    /// Registration alone does not keep a listener alive because it is held weakly, so dispatch
    /// checks each target for null before using it.
    /// </summary>
    private readonly HashSet<Svelto.DataStructures.WeakReference<IMessageListener>> listeners = new HashSet<Svelto.DataStructures.WeakReference<IMessageListener>>();

    /// <summary>
    /// Callbacks for sends still waiting for a reply, keyed by the GUID string sent as parameter 0
    /// of operation 2; each entry is removed once its reply has been handled.
    /// </summary>
    private readonly Dictionary<string, Action<ChatReturnCode>> pendingResponses = new Dictionary<string, Action<ChatReturnCode>>();

    public ChatClient() : base(ConnectionProtocol.Tcp, true)
    {
    }

    public bool IsOnline()
    {
        return this.IsActive();
    }

    public void SubscribeStatusChanged(EventHandler events)
    {
        // Status handlers can only be added while the client is neither connected nor connecting;
        // otherwise this throws before anything is added.
        if (this.IsConnectedOrConnecting())
        {
            throw new Exception(ObfuscatedStrings.GetString(1517073939));
        }
        this.agch().Add(events);
        this.agcp();
    }

    public void UnregisterListener(IMessageListener listener)
    {
        Utility.Console.Log(listener + ObfuscatedStrings.GetString(1517074904));
        // Matches on the identity of the target, so every entry pointing at this listener goes;
        // entries whose target was already collected are left in place.
        this.listeners.RemoveWhere((Svelto.DataStructures.WeakReference<IMessageListener> reference) => (object)reference.Target == (object)listener);
    }

    public bool HasActiveSession()
    {
        return this.IsConnectedOrConnecting();
    }

    public override void OnEvent(EventData eventData)
    {
        try
        {
            // Only the two chat codes are handled here, and both return early; any other code, or
            // an exception while reading parameters (logged below), falls through to base.OnEvent.
            switch ((ChatEventCode)eventData.Code)
            {
                case ChatEventCode.ChatMessage:
                {
                    // Parameter keys: 5 sender name, 2 text, 6, 12 and 13 the three flags, 3
                    // channel, 1 colour key stored as an int; a missing key or a wrong type throws
                    // and is caught below.
                    string playerName = (string)eventData.Parameters[5];
                    string message = (string)eventData.Parameters[2];
                    bool isAdmin = (bool)eventData.Parameters[6];
                    bool isMockForModeration = (bool)eventData.Parameters[12];
                    bool isModerator = (bool)eventData.Parameters[13];
                    string channel = (string)eventData.Parameters[3];
                    ChatColourKey colourKey = (ChatColourKey)((int)eventData.Parameters[1]);
                    this.DispatchChatMessage(channel, colourKey, playerName, message, isAdmin, isMockForModeration, isModerator);
                    return;
                }
                case ChatEventCode.PrivateChatMessage:
                {
                    // Reads the same keys as a channel message but has no channel or colour.
                    string playerName = (string)eventData.Parameters[5];
                    string message = (string)eventData.Parameters[2];
                    bool isAdmin = (bool)eventData.Parameters[6];
                    bool isMockForModeration = (bool)eventData.Parameters[12];
                    bool isModerator = (bool)eventData.Parameters[13];
                    this.DispatchPrivateMessage(playerName, message, isAdmin, isMockForModeration, isModerator);
                    return;
                }
            }
        }
        catch (Exception exception)
        {
            Utility.Console.LogException(exception);
        }
        base.OnEvent(eventData);
    }

    public override void OnOperationResponse(OperationResponse operationResponse)
    {
        // Only operation code 2, the reply to SendChatMessage, is consumed here; every other code
        // goes to the base class.
        if (operationResponse.OperationCode != 2)
        {
            base.OnOperationResponse(operationResponse);
        }
        else
        {
            string key = (string)operationResponse.Parameters[0];
            // The key must have been stored by SendChatMessage, because the indexer throws
            // KeyNotFoundException for an unknown one; the callback runs before its entry is
            // removed.
            this.pendingResponses[key]((ChatReturnCode)operationResponse.ReturnCode);
            this.pendingResponses.Remove(key);
        }
    }

    public void RegisterListener(IMessageListener listener)
    {
        Utility.Console.Log(listener + ObfuscatedStrings.GetString(1517074864));
        // A new wrapper is created on each call.
        this.listeners.Add(new Svelto.DataStructures.WeakReference<IMessageListener>(listener));
    }

    public void SendChatMessage(string channel, ChatColourKey colourKey, dhq message, WeakAction<dhq> onSuccess, WeakAction<ChatReasonCode> onFailure, Action<Exception> onServiceLayerFailure)
    {
        // The GUID string is what links this request to its reply in OnOperationResponse.
        Guid guid = Guid.NewGuid();
        // Request keys: 3 channel, 1 colour key, 2 the value from message.GetAuthor(), 0 the GUID
        // string.
        Dictionary<byte, object> value = new Dictionary<byte, object>
        {
            {
                3,
                channel
            },
            {
                1,
                colourKey
            },
            {
                2,
                message.GetAuthor()
            },
            {
                0,
                guid.ToString()
            }
        };
        // If agca reports failure, nothing is stored and only onServiceLayerFailure is called,
        // with an exception that names this service; onSuccess and onFailure never run for that
        // message.
        if (!this.agca(new OperationRequest
        {
            OperationCode = 2,
            Parameters = value
        }, false))
        {
            onServiceLayerFailure(new Exception(ObfuscatedStrings.GetString(1517074830) + this.ServiceName()));
            return;
        }
        // The callback is stored only after the send call succeeds; it keeps message and both weak
        // actions for CompleteSend.
        this.pendingResponses.Add(guid.ToString(), delegate(ChatReturnCode returnCode)
        {
            this.CompleteSend(returnCode, message, onSuccess, onFailure);
        });
    }

    public void JoinChannel(string invitedPlayer, string invitedPlayerReservationKey, string receivingPlayer, Action<Exception> onServiceLayerFailure)
    {
        // Operation 3 with keys 0 receiving player, 7 invited player, 2 reservation key; no reply
        // callback is stored, so only a failed send reaches the caller.
        Dictionary<byte, object> value = new Dictionary<byte, object>
        {
            {
                0,
                receivingPlayer
            },
            {
                7,
                invitedPlayer
            },
            {
                2,
                invitedPlayerReservationKey
            }
        };
        if (!this.agca(new OperationRequest
        {
            OperationCode = 3,
            Parameters = value
        }, false))
        {
            onServiceLayerFailure(new Exception(ObfuscatedStrings.GetString(1517074830) + this.ServiceName()));
        }
    }

    /// <summary>
    /// Fixed connection settings handed to the base class, together with those below: 200 send
    /// attempts, 2 channels with 0 as default, 10000 ms ping interval, 30000 ms timeout, 200 buffer
    /// size and 100 queued messages.
    /// </summary>
    protected override int GetMaxSendAttempts()
    {
        return 200;
    }

    protected override string ServiceName()
    {
        return ObfuscatedStrings.GetString(1517074806);
    }

    protected override string GetRegion()
    {
        return ObfuscatedStrings.GetString(1517074791);
    }

    protected override int GetChannelCount()
    {
        return 2;
    }

    protected override byte DefaultChannel()
    {
        return 0;
    }

    protected override int GetPingIntervalMilliseconds()
    {
        return 10000;
    }

    protected override byte GetMaxPriority()
    {
        return 50;
    }

    protected override int GetMessageBufferSize()
    {
        return 200;
    }

    protected override int GetTimeoutMilliseconds()
    {
        return 30000;
    }

    protected override float GetDefaultDelay()
    {
        return 1f;
    }

    protected override string GetAppId()
    {
        return ObfuscatedStrings.GetString(1517074776);
    }

    protected override string GetAppVersion()
    {
        return ObfuscatedStrings.GetString(1517074752);
    }

    protected override int GetMaxQueuedMessages()
    {
        return 100;
    }

    protected override void OnStartup()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517074735));
        base.OnStartup();
    }

    /// <summary>
    /// One bdw object is built and the same instance is passed to every live listener, with this
    /// client as the second argument.
    /// </summary>
    private void DispatchChatMessage(string channel, ChatColourKey colourKey, string playerName, string message, bool isAdmin, bool isMockForModeration, bool isModerator)
    {
        bdw arg = new bdw(playerName, isAdmin, isMockForModeration, isModerator, message, false, channel, colourKey);
        Svelto.DataStructures.WeakReference<IMessageListener> weakReference;
        using (HashSet<Svelto.DataStructures.WeakReference<IMessageListener>>.Enumerator enumerator = this.listeners.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                weakReference = enumerator.Current;
                IMessageListener target = weakReference.Target;
                if (target == null)
                {
                    // A collected listener only produces a warning; its entry stays in the set and
                    // will warn again on the next message.
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517074684));
                }
                else
                {
                    target.OnMessageReceived(arg, this);
                }
            }
        }
    }

    private void CompleteSend(ChatReturnCode returnCode, dhq message, WeakAction<dhq> onSuccess, WeakAction<ChatReasonCode> onFailure)
    {
        // Zero means success; any other code is passed on as a ChatReasonCode with the same
        // numeric value.
        if (returnCode != 0)
        {
            onFailure.Invoke((ChatReasonCode)returnCode);
        }
        else
        {
            onSuccess.Invoke(message);
        }
    }

    private void DispatchPrivateMessage(string playerName, string message, bool isAdmin, bool isMockForModeration, bool isModerator)
    {
        // Same listener walk as DispatchChatMessage, but it builds a ChatLine with no channel or
        // colour.
        ChatLine arg = new ChatLine(playerName, message, isAdmin, isMockForModeration, isModerator);
        Svelto.DataStructures.WeakReference<IMessageListener> weakReference;
        using (HashSet<Svelto.DataStructures.WeakReference<IMessageListener>>.Enumerator enumerator = this.listeners.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                weakReference = enumerator.Current;
                IMessageListener target = weakReference.Target;
                if (target == null)
                {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517074684));
                }
                else
                {
                    target.OnMessageReceived(arg, this);
                }
            }
        }
    }

    public SmartWeakEvent.FastSmartWeakEvent<EventHandler> GetStatusEvent()
    {
        // Returns the same event object that SubscribeStatusChanged adds handlers to.
        return this.agch();
    }

    public SmartWeakEvent.FastSmartWeakEvent<EventHandler> GetReceivedEvent()
    {
        return this.agcf();
    }
}
