internal interface BalanceComponent
{
    bool IsEffectDisabled();
}
