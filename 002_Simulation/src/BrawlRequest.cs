using Services.Web.Photon;
using Svelto.ServiceLayer;

internal interface BrawlRequest : IServiceRequest, IAnswerOnComplete<GetBrawlRequestResult>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
