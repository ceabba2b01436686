/*
 * Runs locally with no server call: it stores the injected flag in UiResourceCache.IsInitialized,
 * sets IsLoading and signals success on any answer that has been set.
 */
using Svelto.ServiceLayer;

internal sealed class SetFlagRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<bool>, RoundResultRequest
{
	public void Inject(bool value)
	{
		this.flag = value;
	}

	public IServiceRequest SetAnswer(IServiceAnswer answer)
	{
		this.answer = answer;
		return this;
	}

	public void Execute()
	{
		UiResourceCache.IsInitialized = this.flag;
		UiResourceCache.IsLoading = true;
		// Success is reported whatever the flag's value.
		if (this.answer != null && this.answer.succeed != null)
		{
			this.answer.succeed();
		}
	}

	private bool flag;

	private IServiceAnswer answer;
}
