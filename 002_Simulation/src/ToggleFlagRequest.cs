/*
 * Request under operation code 4 that sends one boolean, set through Inject, as parameter 20.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;

internal sealed class ToggleFlagRequest : OperationRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<bool>, IToggleFlagRequest
{
	/// <summary>
	/// Stays false when Inject is never called, and that false is what gets sent.
	/// </summary>
	private bool punchThrough;

	public ToggleFlagRequest() : base(ObfuscatedStrings.GetString(1517089068), ObfuscatedStrings.GetString(1517089048), (byte)0)
	{
	}

	public void Inject(bool b)
	{
		this.punchThrough = b;
	}
	
	protected override OperationRequest BuildOperationRequest()
	{
		var dictionary = new Dictionary<byte, object>();
		dictionary.Add((byte)20, this.punchThrough);
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = dictionary
		};
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 4;
	}
}
