internal sealed class CampaignRobotList
{
}
