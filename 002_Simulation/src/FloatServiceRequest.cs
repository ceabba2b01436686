/// <summary>
/// Service request that ignores the injected progress value and, once executed, immediately reports
/// success to whatever answer was set.
/// </summary>
internal sealed class FloatServiceRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<bool>, Svelto.ServiceLayer.IServiceRequest<float>, FloatServiceRequest2
{
    private Svelto.ServiceLayer.IServiceAnswer<bool> _answer;

    public void Inject(float currentProgress)
    {
		// no need for the progress, a dummy method is all we require.
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<bool> value)
    {
        // Returns itself so calls chain, as in SetAnswer(answer).Execute().
        _answer = value;

        return this;
    }

    public void Execute()
    {
        // With no answer set, or an answer without a succeed callback, Execute does nothing.
        if (_answer != null)
        {
            if (_answer.succeed != null)
            {
                _answer.succeed(true);
            }
        }
    }
}
