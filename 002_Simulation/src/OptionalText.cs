internal sealed class OptionalText
{
    private bool isSuccess;
    private string message;

    public OptionalText()
    {
        // default constructor
        makeSuccess(true);
    }

    public OptionalText(string _message)
    {
        makeSuccess(false);
        makeMessage(_message);
    }

    public bool IsDefault()
    {
        return isSuccess;
    }
    private void makeSuccess(bool isSuccess_)
    {
        isSuccess = isSuccess_;
    }

    public string GetValue()
    {
        return message;
    }
    private void makeMessage(string _message)
    {
        message = _message;
    }
}
