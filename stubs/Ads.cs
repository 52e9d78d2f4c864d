// Stand-ins for the Google Mobile Ads and Unity Ads plug-ins: the members src/ calls, no network; an ad that shows prints so.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }

	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		string shows;

		public BannerView(string id, AdSize size, AdPosition position) => shows = $"Banner {id} shows: {size} at the {position}";

		public void LoadAd(AdRequest request) => Console.WriteLine(shows);
		public void Destroy() => Console.WriteLine("Banner destroyed");
	}

	public class InterstitialAd
	{
		string id;
		bool loaded;

		public InterstitialAd(string id) => this.id = id;

		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Console.WriteLine($"Interstitial {id} shows");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId) => initialized = true;
		/// <summary>
		/// IsReady turns true on Initialize alone here, while Unity Ads also waits for an ad to
		/// load.
		/// </summary>
		public static bool IsReady() => initialized;
		public static void Show(string placement) => Console.WriteLine($"Unity Ads shows {placement}");
	}
}
