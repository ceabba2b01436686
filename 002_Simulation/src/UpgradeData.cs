internal interface UpgradeData
{
}
