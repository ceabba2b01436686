internal interface eu
{
    bool __n556a732226f9cc5f614298be();
    void __n6cdf314c991c26305d54c1b3(bool p0);
}
