internal interface AnimationData
{
    bool __n27433e860171f6ef180783a5();
    void __n825d15c1fdb3c0ebffabc3ba(bool value);
}
