internal interface eu
{
    bool IsInputActive();
    void SetInputActive(bool p0);
}
