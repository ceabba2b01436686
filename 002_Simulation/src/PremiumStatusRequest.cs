/*
 * Service request answered with a TimedLock, with a Refresh call.
 */
using Svelto.ServiceLayer;

internal interface PremiumStatusRequest : IServiceRequest, IAnswerOnComplete<TimedLock>
{
    void __n4a6f95820b040565d24b6cb8();
}
