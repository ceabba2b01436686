using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class azb : ServiceRequestBase<string>, IServiceRequest, IServiceRequest<IdNamePair>, IAnswerOnComplete<string>, IRenameSlotRequest
{
    private IdNamePair _slotName;

    public azb() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517038766), 3)
    {
    }

    public void Inject(IdNamePair slotName)
    {
        _slotName = slotName;
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.SetRobotNameRequest;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[1] = _slotName.Id;
        parameters[2] = _slotName.Name;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override string ParseResponse(OperationResponse response)
    {
        object name;
        if (response.Parameters != null && response.Parameters.TryGetValue(2, out name))
        {
            return (string)name;
        }
        return _slotName.Name;
    }
}
