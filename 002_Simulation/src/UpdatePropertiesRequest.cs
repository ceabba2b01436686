/*
 * A Photon social request with operation code 25 that sends a string-keyed properties dictionary.
 * Inject must come before Execute. Execute first publishes the dictionary as
 * SocialCache.parameters and then runs the base request. The base request builds its operation
 * through BuildOperationRequest, which places the dictionary under parameter key 30.
 */
using System.Collections.Generic;
using SinglePlayerServiceLayer.Photon;

internal sealed class UpdatePropertiesRequest : SocialRequestBase, global::Svelto.ServiceLayer.IServiceRequest, global::Svelto.ServiceLayer.IAnswerOnComplete, global::Svelto.ServiceLayer.IServiceRequest<Dictionary<string, object>>, IRequestPayload2
{
	public UpdatePropertiesRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517151192), 0)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 25;
	}

	public void Inject(Dictionary<string, object> properties)
	{
		this.properties = properties;
	}

	public override void Execute()
	{
		if (SocialCache.parameters == null)
		{
			SocialCache.parameters = new Dictionary<string, object>();
		}
		// The cache ends up pointing at the injected dictionary itself, so later edits to that
		// dictionary show in the cache. Without Inject, the cache is set to null.
		SocialCache.parameters = this.properties;
		base.Execute();
	}

	protected override global::ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		return new global::ExitGames.Client.Photon.OperationRequest
		{
			// Parameter key 30 carries the whole properties dictionary as one value.
			Parameters = new Dictionary<byte, object>
			{
				{
					30,
					this.properties
				}
			},
			OperationCode = this.GetOperationCode()
		};
	}

	private Dictionary<string, object> properties;
}
