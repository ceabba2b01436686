/*
 * Service request answered with a StageResult, with a Refresh call.
 */
using Svelto.ServiceLayer;

internal interface GetStageRequest : IServiceRequest, IAnswerOnComplete<StageResult>
{
    void Refresh();
}
