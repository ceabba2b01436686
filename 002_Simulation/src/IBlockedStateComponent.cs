internal interface IBlockedStateComponent
{
    bool IsBlocked();
}
