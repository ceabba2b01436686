using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class bnz : BoolOperationBase<TimedLock>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<TimedLock>, PremiumStatusRequest
{
    private static TimedLock _cachedStatus;

    private static DateTime _cachedAt;

    public bnz() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public void Refresh()
    {
        _cachedStatus = null;
    }

    public override void Execute()
    {
        if (_cachedStatus != null)
        {
            TimeSpan remaining = _cachedStatus.GetDuration() - (DateTime.UtcNow - _cachedAt);
            if (remaining < TimeSpan.Zero)
            {
                remaining = TimeSpan.Zero;
            }
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new TimedLock(remaining, _cachedStatus.IsLocked()));
            }
            Complete();
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetPremiumTimespan;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override TimedLock ParseResponse(OperationResponse response)
    {
        TimeSpan remaining = TimeSpan.FromSeconds(Convert.ToDouble(response.Parameters[1]));
        bool isInDebt = response.Parameters.ContainsKey(2) && (bool)response.Parameters[2];
        _cachedStatus = new TimedLock(remaining, isInDebt);
        _cachedAt = DateTime.UtcNow;
        return new TimedLock(remaining, isInDebt);
    }
}
