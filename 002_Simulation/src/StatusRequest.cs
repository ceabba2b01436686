/*
 * Queries a boolean status as Photon operation 129, with no parameters, and returns parameter 149
 * of the reply.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class StatusRequest : BoolOperationBase<bool>, IServiceRequest, IAnswerOnComplete<bool>, IChangeConnectionWithPlugin
{
	public StatusRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126064), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 129;
	}

	/// <summary>
	/// The cast throws if parameter 149 is not a bool.
	/// </summary>
	protected override bool ParseResponse(OperationResponse photonAnswer)
	{
		bool value = (bool)photonAnswer.Parameters[149];
		return value;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest();
	}
}
