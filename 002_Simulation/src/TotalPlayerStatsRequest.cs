using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

sealed class TotalPlayerStatsRequest : ConnectionRequestBase<PlayerStatsData>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<PlayerStatsData>, GetTotalPlayerStatsRequest
{
    static PlayerStatsData _cachedStats;

    Action<bool> _onReceiveStatus;
    bool _isDone;
    float _progress;

    public TotalPlayerStatsRequest() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) {}

    public float GetProgress()
    {
        return _progress;
    }

    public IAbstractTask AddDoneCallback(Action<bool> onReceiveStatus)
    {
        _onReceiveStatus += onReceiveStatus;

        return this;
    }

    public override void Execute()
    {
        if (_cachedStats != null)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new PlayerStatsData(_cachedStats));
            }

            SetStatus();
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

    protected override PlayerStatsData ParseResponse(OperationResponse operationResponse)
    {
        Dictionary<string, long> totals = new Dictionary<string, long>();
        object payload;
        if (operationResponse.Parameters.TryGetValue(1, out payload) && payload is IDictionary)
        {
            foreach (DictionaryEntry entry in (IDictionary)payload)
            {
                totals[Convert.ToString(entry.Key)] = Convert.ToInt64(entry.Value);
            }
        }
        _cachedStats = new PlayerStatsData(totals);

        SetStatus();

        return new PlayerStatsData(_cachedStats);
    }

    void SetStatus()
    {
        _isDone = true;

        _progress = 1f;

        if (_onReceiveStatus != null)
        {
            _onReceiveStatus(true);
        }
    }

    protected override byte GetOperationCode()
    {
        return 10;
    }
}
