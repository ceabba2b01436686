/*
 * Answers with a string-keyed dictionary held in the static SocialCache.parameters. Only when that
 * is null does it send operation 24, a request with no parameters, and the parsed reply then fills
 * the cache for later calls.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class CachedDictionaryRequest : ServiceOperationBase<Dictionary<string, object>>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<Dictionary<string, object>>, ase
{
	public CachedDictionaryRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517149562), 0)
	{
	}
	
	protected override byte GetOperationCode()
	{
		return 24;
	}
	
	public override void Execute()
	{
		if (SocialCache.parameters != null)
		{
			// On a cache hit the success callback runs at once and base.Execute is skipped, so
			// nothing goes to the server.
			this.GetAnswer().succeed(SocialCache.parameters);
		}
		else
		{
			base.Execute();
		}
	}
	
	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest result = new OperationRequest();
		result.OperationCode = this.GetOperationCode();
		return result;
	}
	
	protected override Dictionary<string, object> ParseResponse(OperationResponse a)
	{
		// The dictionary sits under response parameter 30. A missing key or another type there
		// makes this line throw before the cache is written.
		Dictionary<string, object> dictionary = (Dictionary<string, object>)((Dictionary<byte, object>)a.Parameters)[30];
		SocialCache.parameters = dictionary;
		return dictionary;
	}
}
