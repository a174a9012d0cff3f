using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


public class Admobs : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private GameManager gameMgr;
	private bool isLoadedInterAD;

	// Use this for initialization
	void Start ()
	{
		gameMgr = GetComponent<GameManager> ();

		RequestBanner ();

		if (bannerView != null) {
			bannerView.Show ();
		}
		isLoadedInterAD = false;


	}
	
	// Update is called once per frame
	void Update ()
	{
		if (bannerView != null) {
			bannerView.Show ();
		}

		if ((gameMgr.getCurrentLevel () % 4 == 0) && !isLoadedInterAD) {
			RequestInterstitial ();
			isLoadedInterAD = true;
		} else if (gameMgr.getCurrentLevel () % 4 != 0) {
			isLoadedInterAD = false;
		}
		ShowInterstitial ();
	}

	private void ShowInterstitial ()
	{
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}

	
	public void RequestInterstitial ()
	{
		#if UNITY_EDITOR
		string adUnitId ="unused";
		#elif UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId ="YOUR_INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId ="unexpected platform";
		#endif
		
		//InterstitialAd
		interstitial = new InterstitialAd (adUnitId);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	
	
	public void RequestBanner ()
	{
		#if UNITY_EDITOR
		string adUnitId ="unused";
		#elif UNITY_ANDROID
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId ="YOUR_BANNER_AD_UNIT_ID";
		#else
		string adUnitId ="unexpected platform";
		#endif
		
		//BannerView
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
}
