using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//ad set up
public class Ads : MonoBehaviour
{
    // This is our Interstitial ad
	public string InterstitialAdID;
	public string NativeAdUnitID;
    // This is our Interstitial ad
    private InterstitialAd interstitial;
	private InterstitialAd VideoInterstitial;
    // These are our native ad-related objects
    private CustomNativeTemplateAd customNativeTemplateAd;
    private NativeExpressAdView nativeExpressAdView;
	//variable to check if game loaded an ad for you to wach
	[HideInInspector]
	public bool videoAdLoaded;
	//lets the treatpartroom know if an ad is currently displayed
	[HideInInspector]
	public bool openedVideoAd;
	//lets the video room know if the player is supposed to have received a reward for wathcing the add
	[HideInInspector]
	public bool doReward;
	public MainMenus _mainMenu;

	//booleans to check ad loads
	private bool adLoaded;
	//parent and game object stuff
	public Image NativeAdImage;
	public Text NativeAdText;
	private Texture2D mainImageTexture;
	private string headline;
	private float timeTrack;

	void Start(){
		//updates game time for level select play time
		timeTrack = Time.time + 10f;
	}
	
	//loads ads at start
	void OnEnable ()
	{
		RequestNativeAd();
		//ads are delayed to make sure game is started correctly
		Invoke ("RequestInterstitialAd", 0.5f);
		Invoke ("RequestVideoAd", 1f);
	}
	void LateUpdate(){
		//this updates the total time the player has played
		if(timeTrack < Time.time){
			float playedTime = PlayerPrefs.GetFloat ("totalTimePlayed", 0.0f);
			PlayerPrefs.SetFloat ("totalTimePlayed", playedTime + 10f);
			timeTrack += 10f;
			//this is done to update the level single screen because everyting runs parallel to this script meaning it will
			//not be updated if we do not manually do it.
			if(_mainMenu){
				_mainMenu.updateGameTime ();
			}
		}
	}
	public void RequestNativeAd()
	{
        if (nativeExpressAdView == null) { 
		    nativeExpressAdView = new NativeExpressAdView(NativeAdUnitID, new AdSize(280, 80), AdPosition.TopRight);

            // Load the native ad.
            nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
        }
        else {
            nativeExpressAdView.Show();
        }
	}
	public void NativeAdClick(string clickType){
	}
	//events for video ads
	public void HandleOnAdLoaded (object sender, EventArgs args)
	{
		print ("OnAdLoaded event received.");
		videoAdLoaded = true;
	}
	public void HandleOnAdOpening (object sender, EventArgs args)
	{
		print ("OnAdLoaded event received.");
		openedVideoAd = true;
	}
	public void HandleOnAdClose (object sender, EventArgs args)
	{
		print ("OnAdLoaded event received.");
		//video ad contains a reward configuration adittoinal code can be put here,
		//i divide user reward in main menu because HandleOnReward event types seems to be a bit of an issue
		_mainMenu.RewardPlayer();
	}

	//requesr and load intersticial ads
	public void RequestInterstitialAd()
	{
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(InterstitialAdID);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}
	//request and load the video interstitial, with its events
	public void RequestVideoAd()
	{
		VideoInterstitial = new InterstitialAd(InterstitialAdID);
		VideoInterstitial.OnAdLoaded += HandleOnAdLoaded;
		VideoInterstitial.OnAdOpening += HandleOnAdOpening;
		VideoInterstitial.OnAdClosed += HandleOnAdClose;
		VideoInterstitial.LoadAd(new AdRequest.Builder().Build());
	}
	//shows intersticial
	public void showInterstitial(){
		if(interstitial.IsLoaded()){
			interstitial.Show ();
			RequestInterstitialAd ();
		}
	}
	//hides native ad
	public void destroyNativeAd(){
        nativeExpressAdView.Hide();
	}
	private void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args) {
		customNativeTemplateAd = args.nativeAd;
		adLoaded = true;
	}

	//shows video add when it is supose to
	public void showVideoAd(){
        if (Advertisement.IsReady()) {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }
    void HandleShowResult(ShowResult result) {
        switch (result) {
        case ShowResult.Finished:
            Debug.Log("The ad was successfully shown.");
			_mainMenu.RewardPlayer ();
            break;
        case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
    }
}
