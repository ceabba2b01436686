/// <summary>
/// Three integer coordinates that are fixed once constructed, because the setters are private and
/// only the constructor calls them; z is 0 when omitted.
/// </summary>
internal struct GridPoint
{
    private int _x;
    private int _y;
    private int _z;

    public GridPoint(int x, int y, int z = 0) : this()
    {
        SetX(x);
        SetY(y);
        SetZ(z);
    }

    public int GetX()
    {
        return _x;
    }

    private void SetX(int value)
    {
        _x = value;
    }

    public int GetY()
    {
        return _y;
    }

    private void SetY(int value)
    {
        _y = value;
    }

    public int GetZ()
    {
        return _z;
    }

    private void SetZ(int value)
    {
        _z = value;
    }
}
