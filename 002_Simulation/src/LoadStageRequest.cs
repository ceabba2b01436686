/*
 * Stage request that answers from GameStaticState.RetryCount when a value is cached there.
 * Otherwise it sends operation 123 with no parameters and reads the stage from response parameter
 * 143. Refresh clears the cached value, so the next Execute goes to the server.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class LoadStageRequest : BoolOperationBase<StageResult>, IServiceRequest, IAnswerOnComplete<StageResult>, GetStageRequest
{
	void GetStageRequest.Refresh()
	{
		GameStaticState.RetryCount = default(int?);
	}

	public override void Execute()
	{
		int? retryCount = GameStaticState.RetryCount;
		if (retryCount != null)
		{
			// A cached value still completes the request when no success callback is set.
			if (base.GetAnswer() != null && base.GetAnswer().succeed != null)
			{
				int? cachedCount = GameStaticState.RetryCount;
				StageResult argument = new StageResult(cachedCount.Value);
				base.GetAnswer().succeed(argument);
			}
			this.Complete();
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
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>()
		};
	}

	protected override StageResult ParseResponse(OperationResponse response)
	{
		int stage = (int)((Dictionary<byte, object>)response.Parameters)[143];
		return new StageResult(stage);
	}

	protected override void OnFailed(Exception exception)
	{
		// Completes before the base failure handling runs.
		this.Complete();
		base.OnFailed(exception);
	}

	protected override byte GetOperationCode()
	{
		return 123;
	}

	public LoadStageRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517130526), 0)
	{
	}
}
