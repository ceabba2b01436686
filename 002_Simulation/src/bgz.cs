using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class bgz : ServiceRequestBase<IDictionary<int, WeaponStatsData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>, ICompletionTask
{
	public bgz() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130410), 3)
	{
	}

	protected override byte GetOperationCode()
	{
		return (byte)WebServicesOperationCode.GetBrawlWeaponStats;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
	}

	protected override IDictionary<int, WeaponStatsData> ParseResponse(OperationResponse response)
	{
		Dictionary<int, WeaponStatsData> stats = WeaponStatsRequest.ParseWeaponStatsTable((Dictionary<string, Hashtable>)response.Parameters[(byte)158]);
		return new ReadOnlyDictionary<int, WeaponStatsData>(stats);
	}
}
