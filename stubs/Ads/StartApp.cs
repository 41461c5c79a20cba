// Stand-in for the StartApp ads SDK (an ad service): its banner is only marked as shown.
namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC, STANDARD }
		public enum BannerPosition { BOTTOM, TOP }

		/// <summary>The StartApp banner is on the screen.</summary>
		public static bool bannerShown;

		public static void init() { }
		public static void addBanner(BannerType type, BannerPosition position) { bannerShown = true; }
	}
}
