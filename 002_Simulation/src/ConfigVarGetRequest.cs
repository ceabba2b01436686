using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ConfigVarGetRequest : BoolOperationBase<SlotSet>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<SlotSet>, ConfigVarGetServiceRequest
{
    static SlotSet _cachedSettings;

    public ConfigVarGetRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126178), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 37;
    }

    public override void Execute()
    {
        if (IsCached())
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(GetResultClone());
            }
            Complete();
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    protected override SlotSet ParseResponse(OperationResponse operationResponse)
    {
        SlotSet result = new SlotSet((byte[])operationResponse.Parameters[38]);
        _cachedSettings = result;
        return result;
    }

    private bool IsCached()
    {
        return _cachedSettings != null;
    }

    private SlotSet GetResultClone()
    {
        return new SlotSet(_cachedSettings);
    }
}
