// Stand-in for the mobile ad SDK (GoogleMobileAds.Api): no network; loading an ad raises AdLoaded
// at once, and showing one raises AdOpened, then AdClosed.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		/// <summary>
		/// Never raised in this stub, since every load succeeds; with the real SDK a failed request
		/// raises it.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : InterstitialAd
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
	}
}
