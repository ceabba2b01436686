/*
 * Sends operation 97 carrying a TimedState: its timestamp as an int under key 45 and five initial
 * shot and ammo values under keys 104 to 108.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ProfileUpdateRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, IServiceRequest<TimedState>, jq
{
	public ProfileUpdateRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517133130), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 97;
	}

	public void Inject(TimedState source)
	{
		// Inject must run before the request is built, because BuildOperationRequest reads state.
		this.state = new TimedState(source);
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.Parameters = new Dictionary<byte, object>();
		// The timestamp is cast to int before it is placed in the parameters.
		operationRequest.Parameters[45] = (int)this.state.GetTimestamp();
		operationRequest.Parameters[104] = this.state._shotCountInit;
		operationRequest.Parameters[105] = this.state._ammoOnceInit;
		operationRequest.Parameters[106] = this.state._ammoConsumedInit;
		operationRequest.Parameters[107] = this.state._ammoElapsedTimeInit;
		operationRequest.Parameters[108] = this.state._ammoPerMinInit;
		operationRequest.OperationCode = this.GetOperationCode();
		return operationRequest;
	}

	private TimedState state;
}
