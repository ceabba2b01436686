/*
 * Service request that succeeds at once: Execute passes a new EmptyPlaceholder to the success
 * callback and does nothing if no answer or success handler is set.
 */
using Svelto.ServiceLayer;

internal sealed class EmptyAnswerRequest : IServiceRequest, IAnswerOnComplete<EmptyPlaceholder>, IEmptyRequest
{
    private IServiceAnswer<EmptyPlaceholder> _answer;

    public IServiceRequest SetAnswer(IServiceAnswer<EmptyPlaceholder> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        EmptyPlaceholder gameServicesData = new EmptyPlaceholder();

        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed(gameServicesData);
        }
    }
}
