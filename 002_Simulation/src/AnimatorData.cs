internal interface AnimatorData
{
    bool IsInputActive();
}
