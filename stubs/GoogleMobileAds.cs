// Stand-in for the Google Mobile Ads SDK (not on these machines): AdSize and AdRequest, for the
// interface files under src/GoogleMobileAds only.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
