/*
 * Sends operation 135 with an empty parameter set and reads key 154 of the response as an int
 * converted to ValidateRobotForBrawlResult. isDone becomes true only when a response is parsed.
 * Complete forwards to OnFinished.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class RobotValidationRequest : ServiceRequestBase<ValidateRobotForBrawlResult>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ValidateRobotForBrawlResult>, cze
{
	public RobotValidationRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517046991), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 135;
	}

	internal void Complete()
	{
		this.OnFinished();
	}

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool value)
	{
		this.done = value;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>()
		};
	}

	protected override ValidateRobotForBrawlResult ParseResponse(OperationResponse response)
	{
		// The value is unboxed as an int before the enum cast, so any other boxed type would
		// throw.
		ValidateRobotForBrawlResult validateRobotForBrawlResult = (ValidateRobotForBrawlResult)(int)response[154];
		this.SetDone(true);
		return validateRobotForBrawlResult;
	}

	private bool done;
}
