using Svelto.ServiceLayer;

internal interface IPracticeModeService : IServiceRequest, IAnswerOnComplete<CampaignRobotList>
{
}
