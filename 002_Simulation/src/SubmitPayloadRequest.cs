/*
 * Request that sends the injected bytes under parameter key 131 and a JPG image format under key
 * 132; GetOperationCode returns 112. Inject must run before the request is built. On an error
 * answer, the current user's entry is removed from the social icon cache before the base error
 * handling runs.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

using Svelto.ServiceLayer;

internal sealed class SubmitPayloadRequest : ExitAwareOperation, IServiceRequest<byte[]>, IDeregisterCardRequest
{
	public SubmitPayloadRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132979), 0)
	{}

	protected override byte GetOperationCode() { return 112; }

	public void Inject(byte[] cardBytes)
	{
		_cardBytes = cardBytes;
	}

	Dictionary<byte, object> GetRequestData()
	{
		Dictionary<byte, object> eventContent = new Dictionary<byte, object>()
		{
			{131, _cardBytes},
			{132, ImageFormat.Jpg}
		}; 
		return eventContent;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		Dictionary<byte, object> eventContent = GetRequestData();

		var requestParameters = new OperationRequest { Parameters = eventContent };

		return requestParameters;
	}


	protected override void _OnAnswerError(OperationResponse operationResponse)
	{
		SocialCache.iconCache.Remove(Authentication.User.Instance().Username);

        base._OnAnswerError(operationResponse);
	}


	byte[] _cardBytes;
}
