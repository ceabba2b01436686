using Svelto.ServiceLayer;

internal sealed class TaskService<T> : TaskService
{
    private readonly IAnswerOnComplete<T> _request;

    public TaskService(IAnswerOnComplete<T> request)
    {
        _request = request;
    }

    public T result { get; private set; }

    protected override void ExecuteRequest()
    {
        _request.SetAnswer(new ServiceAnswer<T>(OnResult, OnFailed)).Execute();
    }

    private void OnResult(T answer)
    {
        result = answer;
        OnSucceeded();
    }
}
