/*
 * Service request for an OverclockerConfig, sent as operation code 54 with no parameters. The
 * parsed config is cached in GameStaticState.SceneRegistry, and once that cache exists Execute
 * answers from it and skips the server. Both paths mark the task done, set progress to 1 and call
 * the done callbacks with true.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

sealed class PlayerProfileRequest : ConnectionRequestBase<OverclockerConfig>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<OverclockerConfig>, GetOverclockerConfigRequest
{
    Action<bool> _onReceiveStatus;
    bool p_isDone;
    float p_taskProgression;

    public PlayerProfileRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517153979), 0) {}

    public bool isDone { get { return p_isDone; } }

    void p_IsDone(bool p_done)
    {
        p_isDone = p_done;
    }

    public float GetProgress()
    {
        return p_taskProgression;
    }

    void p_taskProgression_props(float p_progression)
    {
        p_taskProgression = p_progression;
    }

    /// <summary>
    /// Callbacks accumulate, and the request itself is returned so that calls can be chained.
    /// </summary>
    public IAbstractTask AddDoneCallback(Action<bool> onReceiveStatus)
    {
        _onReceiveStatus += onReceiveStatus;

        return this;
    }

    public override void Execute()
    {
        if (GameStaticState.SceneRegistry != null)
        {
            // The success answer receives a new config built from the cached one, and it runs
            // before the done status is set.
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new OverclockerConfig(GameStaticState.SceneRegistry));
            }

            p_SetStatus();
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest()
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    protected override OverclockerConfig ParseResponse(OperationResponse operationResponse)
    {
        // Parameter 1 must hold a dictionary of string-keyed tables, and a missing table key
        // throws. Within the table, Convert.ToUInt32 turns a missing entry (null) into 0 and
        // throws on any value outside the uint range.
        var _configTables = (Dictionary<string, Hashtable>) operationResponse.Parameters[1];
        Hashtable _responsePayload = _configTables[ObfuscatedStrings.GetString(1517153941)];

        OverclockerConfig configData = new OverclockerConfig(
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153910)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153889)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153856)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517065293)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153828)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153817)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517153807)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517154808)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517154780)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517071436)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517154768)]),
            Convert.ToUInt32(_responsePayload[ObfuscatedStrings.GetString(1517154758)])
        );
        // Once this is cached, every later Execute skips the server. The done callbacks fire
        // before the parsed copy is returned.
        GameStaticState.SceneRegistry = configData;

        p_SetStatus();

        return new OverclockerConfig(GameStaticState.SceneRegistry);
    }

    /// <summary>
    /// Done and full progress are set before the callbacks run, so a callback that reads isDone or
    /// GetProgress sees the finished state.
    /// </summary>
    void p_SetStatus()
    {
        p_IsDone(true);

        p_taskProgression_props(1f);

        if (_onReceiveStatus != null)
        {
            _onReceiveStatus(true);
        }
    }

    protected override byte GetOperationCode()
    {
        return 54;
    }
}
