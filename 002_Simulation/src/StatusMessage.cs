/// <summary>
/// Holds a success flag and a message for one result; the constructor sets both once through
/// private setters, and afterwards they are only read through the getters.
/// </summary>
internal sealed class StatusMessage
{
    private bool _isSuccess;
    private string _message;

    public StatusMessage(bool isSuccess, string message)
    {
        SetIsSuccess(isSuccess);
        SetMessage(message);
    }

    public bool GetIsSuccess()
    {
        return _isSuccess;
    }

    private void SetIsSuccess(bool isSuccess)
    {
        _isSuccess = isSuccess;
    }

    public string GetMessage()
    {
        return _message;
    }

    private void SetMessage(string message)
    {
        _message = message;
    }
}
