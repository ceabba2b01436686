/*
 * Pairs the general parameters and the details read for a brawl in one read-only result object.
 */
using Services.Web;

namespace Services.Web.Photon
{
    public class GetBrawlRequestResult
    {
        public readonly BrawlClientParameters BrawlParameters;
        public readonly BrawlClientDetailsParameters Details;
        

        public GetBrawlRequestResult(BrawlClientParameters brawlParameters,
                                     BrawlClientDetailsParameters details)
        {
            BrawlParameters = brawlParameters;
            Details = details;
        }
    }
}
