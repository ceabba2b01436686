internal interface eu
{
    bool IsInputActive();
    void __n6cdf314c991c26305d54c1b3(bool p0);
}
