/*
 * Service request answered with a TimedLock, with a Refresh call.
 */
using Svelto.ServiceLayer;

internal interface PremiumStatusRequest : IServiceRequest, IAnswerOnComplete<TimedLock>
{
    void Refresh();
}
