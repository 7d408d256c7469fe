// Stand-in for the mobile ad service's banner: no ad is fetched or shown; it only keeps whether the
// banner made with this ad unit id would show.
namespace Ads
{
	public class BannerView
	{
		public readonly string adUnitId;
		public bool isShowing { get; private set; }

		public BannerView(string adUnitId) { this.adUnitId = adUnitId; }

		public void Show() { isShowing = true; }
		public void Hide() { isShowing = false; }
	}
}
