using Services.Web.Photon;
using Svelto.ServiceLayer;

internal interface BrawlRequest : IServiceRequest, IAnswerOnComplete<GetBrawlRequestResult>
{
    void ClearCache();
}
