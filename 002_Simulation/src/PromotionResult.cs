/// <summary>
/// Mutable value type holding the outcome of a promotion: a success flag, a result code, a promoted
/// flag, a progress value and three strings, each behind a get and set method pair. Because it is a
/// struct, each assignment copies it, and a setter called on a copy returned from a method or
/// property changes only that copy. A default instance has false flags, zero progress, the enum's
/// zero code and null strings.
/// </summary>
internal struct PromotionResult
{
    private bool _wasSuccessful;
    private PromotionResultCode _resultCode;
    private bool _isPromoted;
    private float _progress;
    private string _name;
    private string _message;
    private string _detail;

    public bool GetWasSuccessful()
    {
        return _wasSuccessful;
    }

    public void SetWasSuccessful(bool value)
    {
        _wasSuccessful = value;
    }

    public PromotionResultCode GetResultCode()
    {
        return _resultCode;
    }

    public void SetResultCode(PromotionResultCode value)
    {
        _resultCode = value;
    }

    public bool GetIsPromoted()
    {
        return _isPromoted;
    }

    public void SetIsPromoted(bool value)
    {
        _isPromoted = value;
    }

    public float GetProgress()
    {
        return _progress;
    }

    public void SetProgress(float value)
    {
        _progress = value;
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string value)
    {
        _name = value;
    }

    public string GetMessage()
    {
        return _message;
    }

    public void SetMessage(string value)
    {
        _message = value;
    }

    public string GetDetail()
    {
        return _detail;
    }

    public void SetDetail(string value)
    {
        _detail = value;
    }
}
