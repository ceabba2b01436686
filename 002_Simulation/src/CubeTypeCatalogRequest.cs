/*
 * Fetches a read-only catalog that maps cube type ids to buildable item data, using operation code
 * 136 and no parameters. The dictionary comes from response parameter 157, and isDone becomes true
 * only after it has been read.
 */
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class CubeTypeCatalogRequest : ServiceRequestBase<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>, CubeInfoRequest
{
public CubeTypeCatalogRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127154), 3)
{
    ServiceBehaviour behaviour = serviceBehaviour;
    // Registers an empty alternative behaviour, together with a string key, on the inherited
    // service behaviour.
    behaviour.SetAlternativeBehaviour(delegate
      {
      },ObfuscatedStrings.GetString(1517074627));
}

protected override byte GetOperationCode()
{
    return 136;
}

bool _isDone;
public bool isDone { get { return _isDone; } }
void SetIsDone(bool value)
{
    _isDone = value;
}

protected override OperationRequest BuildOperationRequest()
{
    return RequestBuilder.CreateRequest(GetOperationCode());
}

protected override ReadOnlyDictionary<CubeTypeID, BuildableItemData> ParseResponse(OperationResponse operationResponse)
{
    ReadOnlyDictionary<CubeTypeID, BuildableItemData> returnValue= RequestBuilder.ReadParameter(operationResponse, 157);
    SetIsDone(true);
    return returnValue;
}

internal void Refresh()
{
    // Runs the same request again so that the catalog is fetched anew.
    Execute();
}
}
