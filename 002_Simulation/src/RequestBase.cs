/*
 * Parses a server response into a typed result and marks the request finished. It then calls the
 * stored answer's success callback. If parsing or finishing throws, the request goes to OnFailed
 * and the callback is skipped.
 */
using System;
using Svelto.ServiceLayer;
using ExitGames.Client.Photon;

internal abstract class RequestBase<T> : NetworkTaskBase, IAnswerOnComplete<T>
{
    protected abstract T ParseResponse(OperationResponse response);

    public RequestBase(string actionId, string reqId, int seqId) : base(actionId, reqId, seqId)
    {}

    public IServiceAnswer<T> GetAnswer()
    {
        // Yields null when nothing is stored or the stored answer is not an IServiceAnswer<T>, so
        // completion runs no callback.
        return FailedAnswer as IServiceAnswer<T>;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<T> serverAnswer)
    {
        FailedAnswer = serverAnswer;

        return this;
    }

    protected override void _complete(OperationResponse response)
    {
        var result = default(T);
        try
        {
            result = ParseResponse(response);
            // report complete state before calling the callback, so new
		    // requests can be queued during the callback
			OnFinished();
        }
        catch(Exception exception)
        {
            OnFailed(exception);
            // Returning here keeps the success callback from running with the default result.
            return;
        }

		if (GetAnswer() != null && GetAnswer().succeed != null)
		{
			GetAnswer().succeed(result);
		}
    }
}
