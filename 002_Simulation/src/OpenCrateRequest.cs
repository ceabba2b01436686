/*
 * Photon service request with operation code 74. It sends the crate category set by Inject, by its
 * enum name, under parameter key 86. The response is only logged.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class OpenCrateRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, IServiceRequest<int>, IOpenCrateRequest
{
    /// <summary>
    /// Stays 0 when Inject is not called before the request is built.
    /// </summary>
    private int m_crateCategory;

    public OpenCrateRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126027), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 74;
    }

    public void Inject(int a_crateCategory)
    {
        m_crateCategory = a_crateCategory;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.OperationCode = GetOperationCode();
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        // The int is cast to Loot.CrateCategory and sent by name. An undefined value becomes its
        // number as text.
        parameters.Add(86, ((Loot.CrateCategory)m_crateCategory).ToString());
        request.Parameters = parameters;
        return request;
    }

    protected override void ReadResponse(OperationResponse a_response)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517125988));
    }
}
