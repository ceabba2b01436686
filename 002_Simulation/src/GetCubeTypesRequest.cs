/*
 * Fetches the list of cube types: the request sends operation code 12 with no parameters and turns
 * the reply into cik values. The base class runs the exchange, and ParseResponse reads the array
 * of hashtables stored under response key 18, converting each one through cik.abyo in reply order.
 */
using System.Collections.Generic;

internal sealed class GetCubeTypesRequest : ArrayRequestBase<IEnumerable<cik>>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<IEnumerable<cik>>, ICubeTypesQuery
{
    public GetCubeTypesRequest() : base(ObfuscatedStrings.GetString(1517074437), ObfuscatedStrings.GetString(1517075418), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 12;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        return new ExitGames.Client.Photon.OperationRequest();
    }

    protected override IEnumerable<cik> ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        if (response.Parameters.ContainsKey(18))
        {
            ExitGames.Client.Photon.Hashtable[] entries = (ExitGames.Client.Photon.Hashtable[])response.Parameters[18];
            // Capacity matches the reply, so the list never grows while filling.
            List<cik> list = new List<cik>(entries.Length);
            for (int i = 0; i < entries.Length; i++)
            {
                ExitGames.Client.Photon.Hashtable hashtable = entries[i];
                list.Add(cik.abyo(hashtable));
            }
            return list;
        }
        // A reply without key 18 gives an empty array instead of null.
        return new cik[0];
    }
}
