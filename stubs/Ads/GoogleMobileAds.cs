// Stand-in for the Google Mobile Ads type the game's API declarations (src/GoogleMobileAds) name.
namespace GoogleMobileAds.Api
{
	public enum PurchaseResolutionType { }
}
