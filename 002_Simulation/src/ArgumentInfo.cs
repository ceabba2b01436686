/// <summary>
/// Mutable holder pairing an integer index with a boolean flag, each read and set through paired
/// methods.
/// </summary>
sealed class ArgumentInfo
{
    public ArgumentInfo()
    {
    }

    public int GetIndex()
    {
        return _index;
    }

    public void SetIndex(int index)
    {
        _index = index;
    }

    public bool GetFlag()
    {
        return _flag;
    }

    public void SetFlag(bool flag)
    {
        _flag = flag;
    }

    int _index;
    bool _flag;
}
