using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class cu : ConnectionRequestBase<SaveMachineResponse>, IServiceRequest, ITask, IServiceRequest<akg>, IServiceRequest<SubmitMachineChangesInfo>, TransmitMachineChangesRequestService, dqp
{
    private akg _value;
    private SubmitMachineChangesInfo _changes;
    private bool _isDone;

    public cu() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    public bool isDone
    {
        get { return _isDone; }
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.SaveRobotRequest;
    }

    public void Inject(akg value)
    {
        _value = value;
    }

    public void Inject(SubmitMachineChangesInfo changes)
    {
        _changes = changes;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[49] = _changes.machineModel.Serialize();
        parameters[52] = _changes.weaponOrder != null ? _changes.weaponOrder._order.ToArray() : new int[0];
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override SaveMachineResponse ParseResponse(OperationResponse response)
    {
        _isDone = true;
        return new SaveMachineResponse(Convert.ToInt32(response.Parameters[1]));
    }

    protected override void OnFailed(Exception error)
    {
        base.OnFailed(error);
        _isDone = true;
    }
}
