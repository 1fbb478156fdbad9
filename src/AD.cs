using UnityEngine;
using GoogleMobileAds.Api;


public class AD : MonoBehaviour {


public BannerView bannerView;


public InterstitialAd interstitial;

void RequestBanner()
{

	// Create a 320x50 banner at the top of the screen.
#if UNITY_EDITOR
	string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_ANDROID
	string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
    string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#else
    string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#endif
	bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
	bannerView.AdLoaded +=HandleAdLoaded;
    // Called when an ad request failed to load.
    bannerView.AdFailedToLoad+=HandleAdFailedToLoad;
    // Called when an ad is clicked.
    bannerView.AdOpened +=HandleAdOpened;
    bannerView.AdClosing+=HandleAdClosing;
    bannerView.AdClosed+=HandleAdClosed;
    bannerView.AdLeftApplication+=HandleAdLeftApplication;
    AdRequest request = createAdRequest();
    // Load the banner with the request.
    bannerView.LoadAd(request);
}
	

	public void RequestInterstitial()
	{
#if UNITY_EDITOR
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#endif
        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
            interstitial.AdLoaded+=HandleInterstitialLoaded;
            interstitial.AdFailedToLoad+=HandleInterstitialFailedToLoad;
            interstitial.AdOpened+=HandleInterstitialOpened;
            interstitial.AdClosing+=HandleInterstitialClosing;
            interstitial.AdClosed+=HandleInterstitialClosed;
            interstitial.AdLeftApplication+=HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
					.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
					.AddKeyword ("game")
					.SetGender (Gender.Male)
					.SetBirthday (new System.DateTime (1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }



    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

	
	#region Banner callback handlers
  ////------------BUNNER CALLBACK HANDLERS----------///
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
	print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
    
    // Callback for notification that the user has clicked on the banner ad, and is about to launch an external browser
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
	print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, System.EventArgs args)
	{
	print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
	print("HandleAdClosed event received");
	}
        
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
	print("HandleAdLeftApplication event received");
	}
    #endregion
    #region Interstitial callback handlers
        //---- INTERISIAL CALLBACK HANDLERS ------/
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
	print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
	print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
	print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
	print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
	print("HandleInterstitialLeftApplication event received");
	}
   #endregion


}
