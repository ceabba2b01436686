/*
 * Service request that sends a language code to the server and returns override strings. Inject
 * stores the language, and BuildOperationRequest sends it under parameter key 161 with operation
 * code 140. ParseResponse reads a string-to-string dictionary from key 162, marks the request done
 * and wraps the dictionary in BrawlOverrideLanguageStrings.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;
using Services.Web;

internal sealed class BrawlOverrideLanguageStringsRequest : ServiceRequestBase<Services.Web.BrawlOverrideLanguageStrings>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<Services.Web.BrawlOverrideLanguageStrings>, IBrawlLanguageRequest
{
    private string language;
	private bool done;

	/// <summary>
	/// The base constructor receives two keyed strings and the value 3, passed on unchanged.
	/// </summary>
	public BrawlOverrideLanguageStringsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127681), 3)
	{
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 140;
	}
	/// <summary>
	/// Turns true only once a response has been parsed; nothing here resets it.
	/// </summary>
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
	/// <summary>
	/// Must be called before the request is built; otherwise key 161 carries null.
	/// </summary>
	public void Inject(string a)
	{
        this.language = a;
	}
	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.OperationCode = this.GetOperationCode();
		operationRequest.Parameters = new Dictionary<byte, object>();
		operationRequest.Parameters[161] = this.language;
		return operationRequest;
	}
	protected override BrawlOverrideLanguageStrings ParseResponse(OperationResponse a)
	{
		object obj = a.Parameters[162];
		Dictionary<string, string> formatsOverrides = (Dictionary<string, string>)obj;
		this.SetDone(true);
		return new BrawlOverrideLanguageStrings(formatsOverrides);
    }
    internal void HandleCompletion()
    {
        OnFinished();
    }
}
