// Stand-ins for the ad networks (the ads manager, Google Mobile Ads, Unity Ads and Heyzap), not
// rebuilt: no ad is shown and no rewarded video is ever ready, unless a test's own call sets
// Advertisement.testVideoReady for that test.
public enum adLocation { SplashAd, MainMenu, RewardedVideo, Store, LevelSelection, Loading, LevelComplete, LevelFail, Pause }

public class AdsManager
{
	public static readonly AdsManager instance = new AdsManager();

	public void InitializeAds()
	{
	}

	public void requestBanner()
	{
	}

	public void showAd(adLocation location)
	{
	}
}

public class GoogleMobileAdsDemoScript
{
	public static readonly GoogleMobileAdsDemoScript instance = new GoogleMobileAdsDemoScript();

	public bool isRewardedVideoLoaded()
	{
		return false;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>
		/// Set by a test's own call only.
		/// </summary>
		public static bool testVideoReady;

		public static bool IsReady()
		{
			return testVideoReady;
		}
	}
}

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public static bool IsAvailable()
		{
			return false;
		}
	}
}
