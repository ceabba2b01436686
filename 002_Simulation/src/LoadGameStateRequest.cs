/*
 * Fetches a PowerCurve from the server with operation 51 and caches it in
 * GameStaticState.InventoryIndex. While the cache is set, Execute answers from it without a round
 * trip. ClearCache forces the next call back to the server.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class LoadGameStateRequest : BoolOperationBase<PowerCurve>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<PowerCurve>, IRequestCompletion
{
	public LoadGameStateRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127924), 3)
	{
	}

	protected override byte GetOperationCode()
	{
		return 51;
	}

	public override void Execute()
	{
		if (GameStaticState.InventoryIndex == null)
		{
			base.Execute();
		}
		else
		{
			// Served from cache: the success callback gets the cached value, and Complete runs
			// whether or not an answer was set.
			if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
			{
				this.GetAnswer().succeed(GameStaticState.InventoryIndex);
			}
			this.Complete();
		}
	}

	protected override PowerCurve ParseResponse(OperationResponse response)
	{
		// The parsed curve is cached here, so later Execute calls skip the request.
		Hashtable table = (Hashtable)response.Parameters[61];
		PowerCurve powerCurve = new PowerCurve(table);
		GameStaticState.InventoryIndex = powerCurve;
		return powerCurve;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			Parameters = new Dictionary<byte, object>(),
			OperationCode = this.GetOperationCode()
		};
	}

	public void ClearCache()
	{
		GameStaticState.InventoryIndex = null;
	}
}
