/*
 * Plays two kinds of ads through the SponsorPay plugin and moves the menu on once an ad is done. A
 * rewarded video starts with RequestOffers, which stores the calling VideoAdMenu; the plugin's
 * response and result callbacks then play the video and give or refuse the currency award through
 * Profile. Interstitials are gated by NeedsInterstitialAd, which reads a saved daily count and the
 * time of the last ad. ShowInterstitialAd raises that count, and the plugin's close or error
 * callbacks switch the menu to the state stored earlier by SetNextMenuState. Outside the editor,
 * ShowInterstitialAd plays an ad only after a response to RequestInterstitialAds has set the
 * availability flag.
 */
using UnityEngine;
using System;
using System.Linq;
using SponsorPay;

public class AdManager : MonoBehaviour
{
    #region Interstitial/Rewarded Video System

    /// <summary>
    /// Daily cap, checked in NeedsInterstitialAd only while the last ad is less than one day old.
    /// </summary>
    private const int maxInterstitialVideosPerDay = 10;
    /// <summary>
    /// Minimum gap once a day or more has passed since the last ad; otherwise the five-minute gap
    /// applies.
    /// </summary>
    private const int initialVideoDelayMinutes = 2;
    private const int normalVideoDelayMinutes = 5;
    /// <summary>
    /// SaveData keys for the running ad count and the time of the last shown ad; both are written
    /// when an ad is shown.
    /// </summary>
    private const string interstitialVideosTodayKey = "InterstitialVideosToday";
    private const string lastInterstitialVideoDateKey = "LastInterstitialVideoDate";

    #endregion

    /// <summary>
    /// Set in Awake so other scripts can reach this component without a reference.
    /// </summary>
    public static AdManager Instance;
    public GameObject btn_ad_free_reminder;
    /// <summary>
    /// Live copy of the reminder prefab, kept so that at most one exists at a time.
    /// </summary>
    GameObject adFreeReminderInstance = null;

    /// <summary>
    /// Menu that asked for the last rewarded video; the brand engage callbacks report back to it.
    /// </summary>
    VideoAdMenu videoAdMenu;
    SponsorPayPlugin sponsorPayPlugin = null;
    string appToken = string.Empty;
    bool requestVCS = false;
    static string customCurrencyName = null;
    static string noVideoMessage = "Check again soon!";
    bool isInterstitialVideoAvailable = false;

    private static string appId = "YOUR_APP_ID";
    private static string securityToken = "YOUR_SECURITY_TOKEN";
    /// <summary>
    /// Menu state to switch to after an interstitial closes, fails or is unavailable; set through
    /// SetNextMenuState before ShowInterstitialAd.
    /// </summary>
    private MenuState nextMenuState;

    void Awake()
    {
        // Each Awake overwrites the static, so with several AdManagers the last one to wake is the
        // one other code reaches.
        Instance = this;
    }

    public void Start()
    {
        //Get the handle to the plugin
        sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;

        // Without a plugin the method stops before any handler is hooked up, so none of the
        // callbacks below will fire.
        if (sponsorPayPlugin == null)
            return;

        // The install's unique ID is passed as the user ID; the returned token is kept in
        // appToken.
        appToken = sponsorPayPlugin.Start(appId, Profile.Instance.GetUniqueIDForThisInstall(), securityToken);
        sponsorPayPlugin.EnableLogging(true);

        // ----- Native SDK exception handler
        sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;

        // ----- Brand Engage event handlers
        sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
        sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
        sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;

        // ----- Interstitial event handlers		
        sponsorPayPlugin.OnInterstitialRequestResponseReceived += OnSPInterstitialResponseReceived;
        sponsorPayPlugin.OnInterstitialRequestErrorReceived += OnSPInterstitialErrorReceived;
        sponsorPayPlugin.OnInterstitialStatusCloseReceived += OnSPInterstitialStatusCloseReceived;
        sponsorPayPlugin.OnInterstitialStatusErrorReceived += OnSPInterstitialStatusErrorReceived;

    }

    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("AdManager : OnNativeExceptionReceivedFromSDK");
        Debug.LogError("Error message = " + message);
    }

    public void RequestOffers(VideoAdMenu videoAdMenu)
    {
        // Stored first so the callbacks, which arrive later, can update this menu.
        this.videoAdMenu = videoAdMenu;
        videoAdMenu.ShowError("Waiting for ad...");
        // Only asks for offers; playback starts in OnSPBrandEngageResponseReceived once offers are
        // reported.
        sponsorPayPlugin.RequestBrandEngageOffers(customCurrencyName, requestVCS);
    }

    public void OnSPBrandEngageResponseReceived(bool offersAvailable)
    {
        if (offersAvailable)
        {
            videoAdMenu.HideMessage();
            // Music fades over one second before the video starts.
            MusicManager.Instance.FadeOut(1f);
            sponsorPayPlugin.StartBrandEngage();
        }
        else
        {
            if (videoAdMenu != null)
				videoAdMenu.ShowNoVideo(noVideoMessage);
        }
    }

    public void OnSPBrandEngageErrorReceived(string message)
    {
        Debug.Log("AdManager : AdOnSPBrandEngageErrorReceived");
    }

    public void OnMBEResultReceived(string message)
    {   
        // Messages other than the three below are ignored, so no award call is made for them.
        switch (message)
        {                        
            case "CLOSE_FINISHED":
                {
                    // A finished video counts as watched and gives the award; aborted and error
                    // results both give the failed award and show the same error.
                    Profile.Instance.WatchedVideoAd();
                    videoAdMenu.VideoFinished();
				Debug.Log("AdManager : VideoAd SUCCESS: message = " + message);
                    Profile.Instance.GiveCurrencyAwardForVideoAd(true);
                    break;
                }
            case "CLOSE_ABORTED":
                {
                    Profile.Instance.GiveCurrencyAwardForVideoAd(false);
					videoAdMenu.ShowError("Error: No currency awarded (Sorry!)");
				Debug.LogWarning("AdManager : VideoAd FAILED!");
                    break;
                }
            case "ERROR":
                {
                    Profile.Instance.GiveCurrencyAwardForVideoAd(false);
					videoAdMenu.ShowError("Error: No currency awarded (Sorry!)");
				Debug.LogWarning("AdManager : VideoAd FAILED!");
                    break;
                }            
        }
    }

	public bool NeedsInterstitialAd()
	{
		// A session count of 0 or 1 means no ad, so a first run never sees one.
		if (Profile.Instance.GetSessionsCompletedCount() <= 1)
		{
			Debug.Log ("AdManager:: NeedsInterstitialAd? No: First ever run");
			return false;
		}
		
		if (KongregateManager.Instance.HasKongPlus())
		{
			Debug.Log ("AdManager:: NeedsInterstitialAd? No: Has Kongregate Plus");
			return false;
		}
		
		if (Profile.Instance.HasPurchasedItem())
		{
			Debug.Log ("AdManager:: NeedsInterstitialAd? No: Has purchased item");
			return false;
		}
		
		// Time since the last saved ad drives both the daily cap and the gap checks below.
		DateTime lastAdDate = SaveData.GetDateTime(lastInterstitialVideoDateKey);
		TimeSpan timeSinceLastAd = DateTime.Now.Subtract(lastAdDate);
		
		int interstitialVideosToday = SaveData.GetInt(interstitialVideosTodayKey);
		Debug.Log ("AdManager:: NeedsInterstitialAd? They've seen " + interstitialVideosToday + " ads today");
		int videoDelayMinutes = normalVideoDelayMinutes;
		
		// Example: with 10 ads and the last one under a day ago, this returns false; with 4 ads
		// and the last one 3 minutes ago, it passes here but fails the 5-minute gap below.
		if (timeSinceLastAd.TotalDays < 1)
		{
			if (interstitialVideosToday >= maxInterstitialVideosPerDay)
			{
				Debug.Log ("AdManager:: NeedsInterstitialAd? No: They've seen the max number of " 
					+ maxInterstitialVideosPerDay + " videos today");
				return false;
			}
		}
		else // More than a day since their last ad
		{
			// New day - reset to 0
			Debug.Log ("AdManager:: NeedsInterstitialAd? It's been " + timeSinceLastAd.TotalDays + " days since their last ad");
			interstitialVideosToday = 0;
			// After a day or more the shorter 2-minute gap applies, so a last ad 30 hours old
			// passes the check below.
			videoDelayMinutes = initialVideoDelayMinutes;
		}
		
		if (timeSinceLastAd.TotalMinutes < videoDelayMinutes)
		{
			Debug.Log ("AdManager:: NeedsInterstitialAd? No: It's only been " 
				+ timeSinceLastAd.TotalMinutes + " minutes since the last video and it must be " + videoDelayMinutes);
			return false;
		}
		
		Debug.Log ("AdManager:: NeedsInterstitialAd? Yep!");
		return true;
	}
	
	public void RequestInterstitialAds ()
	{
		sponsorPayPlugin.RequestInterstitialAds ();
	}
	
	public void ShowInterstitialAd ()
	{
        // In the editor no plugin ad is played: the ad is counted and the menu changes at once,
        // because no close callback will come.
        if (Application.isEditor)
        {
            Debug.Log("You just got served an ad!");
            OnScreenError.Instance.DisplayText("You just got served an ad!", 10.0f);
            SaveData.SetInt(interstitialVideosTodayKey, SaveData.GetInt(interstitialVideosTodayKey) + 1);
            SaveData.SetDateTime(lastInterstitialVideoDateKey, DateTime.Now);
            MenuManager.Instance.ChangeState(nextMenuState);
        }
        else
        {
		    // The flag is set by OnSPInterstitialResponseReceived after RequestInterstitialAds.
		    if (isInterstitialVideoAvailable)
		    {
				// The menu change waits for the close or status error callback.
				sponsorPayPlugin.ShowInterstitialAd ();
			
			    //Log the ad showing
			    SaveData.SetInt (interstitialVideosTodayKey, SaveData.GetInt (interstitialVideosTodayKey) + 1);
			    SaveData.SetDateTime (lastInterstitialVideoDateKey, DateTime.Now);
		    }
		    else
		    {
			    Debug.Log ("AdManager:: ShowInterstitialAd: No ads available");
				// With nothing to show, the menu moves on at once so the flow does not stall.
				MenuManager.Instance.ChangeState(nextMenuState);
		    }
        }
	}

    public void SetNextMenuState(MenuState state)
    {
        Debug.Log("AdManager:: SetNextMenuState to " + state.ToString());
        nextMenuState = state;
    }
	
	//Implementation of the interstitial event handlers
	
	public void OnSPInterstitialResponseReceived (bool adsAvailable)
	{
		// This method is called after requesting an ad from SponsorPay and get the response
		isInterstitialVideoAvailable = adsAvailable;
	}
	
	public void OnSPInterstitialErrorReceived (string message)
	{
		// Don't need to do anything as user doesn't see this
		Debug.Log ("AdManager:: OnSPInterstitialErrorReceived: " + message);
	}
	
	/// <summary>
	/// A normal close moves the menu on and shows the reminder; a status error moves the menu on
	/// without the reminder.
	/// </summary>
	public void OnSPInterstitialStatusCloseReceived (string closeReason)
	{
		// Method called after ad is closed normally
		Debug.Log ("AdManager:: OnSPInterstitialStatusCloseReceived: Ad closed: " + closeReason);
		// Cleared so that a fresh RequestInterstitialAds response is needed before another ad can
		// play.
		isInterstitialVideoAvailable = false;
		MenuManager.Instance.ChangeState(nextMenuState);
        ShowAdFreeReminder();
	}
	
	public void OnSPInterstitialStatusErrorReceived (string message)
	{
		// Method called after an error occurs when trying to open the ad
		Debug.Log ("AdManager:: OnSPInterstitialStatusErrorReceived: Error: " + message);
		isInterstitialVideoAvailable = false;
		// The ad was counted when shown, so it is taken back off today's count.
		SaveData.SetInt (interstitialVideosTodayKey, SaveData.GetInt (interstitialVideosTodayKey) - 1);
		MenuManager.Instance.ChangeState(nextMenuState);
	}

    public void ShowAdFreeReminder()
    {    
        // Any earlier reminder is destroyed first so only one copy is on screen.
        if (adFreeReminderInstance)
        {
            Destroy(adFreeReminderInstance);
        }
        adFreeReminderInstance = (GameObject)Instantiate(btn_ad_free_reminder);
    }

    public void CloseAdFreeReminder()
    {
        if (adFreeReminderInstance)
        {
            Destroy(adFreeReminderInstance);
        }
    }
}
