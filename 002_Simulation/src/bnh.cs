internal sealed class bnh
{
    public void wpa(bool active)
    {
        _active = active;
    }

    private bool _active;
}
