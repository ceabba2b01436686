/*
 * Service request that sends operation code 77 with no parameters and returns the int found in
 * response parameter 84. Parsing a response also marks the task done, sets its progress to 1 and
 * calls the combined completion listeners with true.
 */
using System;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class CounterRequest: ConnectionRequestBase<int>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<int>, amn
{
	public CounterRequest(): base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128023), 0)
	{
	}

	[SpecialName]
	protected override byte GetOperationCode()
	{
		return 77;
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

	public float GetProgress()
	{
		return this.progress;
	}

	private void SetProgress(float value)
	{
		this.progress = value;
	}

	private void Complete()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}

	/// <summary>
	/// Listeners are combined rather than replaced. A listener added after completion is not called
	/// for that completion.
	/// </summary>
	public IAbstractTask AddCompletionListener(Action<bool> listener)
	{
		this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, listener);
		return this;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode()
		};
	}

	protected override int ParseResponse(OperationResponse operationResponse)
	{
		// The unboxing cast throws if parameter 84 is absent or is not an int, and Complete is
		// then never reached.
		int result = (int)operationResponse[84];
		this.Complete();
		return result;
	}

	private Action<bool> onComplete;

	private bool done;

	private float progress;
}
