internal interface AnimatorData
{
    bool __n556a732226f9cc5f614298be();
}
