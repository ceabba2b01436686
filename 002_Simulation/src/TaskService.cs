using Svelto.ServiceLayer;
using Svelto.Tasks;

internal class TaskService : ITask
{
    private readonly IAnswerOnComplete _request;

    private bool _isDone;

    public TaskService(IAnswerOnComplete request)
    {
        _request = request;
    }

    protected TaskService()
    {
    }

    public bool isDone
    {
        get { return _isDone; }
    }

    public bool succeeded { get; private set; }

    public ServiceBehaviour behaviour { get; private set; }

    public void Execute()
    {
        _isDone = false;
        succeeded = false;
        behaviour = null;
        ExecuteRequest();
    }

    protected virtual void ExecuteRequest()
    {
        _request.SetAnswer(new ServiceAnswer(OnSucceeded, OnFailed)).Execute();
    }

    protected void OnSucceeded()
    {
        succeeded = true;
        _isDone = true;
    }

    protected void OnFailed(ServiceBehaviour failure)
    {
        behaviour = failure;
        _isDone = true;
    }
}
