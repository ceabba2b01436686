internal interface RewardData
{
}
