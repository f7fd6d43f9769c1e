/*
 * Calls ConsoliAds for banners, interstitials and a rewarded video, and each call is gated on the
 * ShowAds preference being 0. Each handler tags its interstitial with a SCREEN value. successCall
 * and failCall also log a Firebase LevelProgression event that carries the current level.
 */
using UnityEngine;
using ConsoliDLL;
using Firebase.Analytics;

public class callOtherAds : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// loadedLevel is the scene's build index, so scenes 0 and 1 skip this banner hiding.
		if(Application.loadedLevel > 1)
		{
			// A missing ShowAds key reads as 0, so ads stay on until the key is set to a nonzero
			// value.
			if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
			{
				ConsoliAds.Instance.HideBanner ();
			}
		}
	}

	void MainMenuCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowInterstitial (SCREEN.MAIN_MENU); 
		}
		print ("Main Menu Call");
	}
	void PlayCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowInterstitial (SCREEN.PLAY); 
		}
		print ("Play Call");
	}
	void nextCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			// nextCall reports the same PLAY screen as PlayCall.
			ConsoliAds.Instance.ShowInterstitial (SCREEN.PLAY); 
		}
		print ("next Call");
	}
	void SelectionCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			// The banner is hidden before the selection interstitial is shown.
			ConsoliAds.Instance.HideBanner ();
			ConsoliAds.Instance.ShowInterstitial (SCREEN.SELECTION); 
		}
		print ("Selection Call");
	}
	void pauseCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowInterstitial (SCREEN.PAUSE); 
		}
		print ("Pause Call");
	}
	void successCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowInterstitial (SCREEN.LEVEL_COMPLETE); 
		}
		// The event is logged whatever ShowAds holds, and the level defaults to 1, giving "Level
		// 1".
		FirebaseAnalytics.LogEvent("LevelProgression" , "Completed" , "Level " + PlayerPrefs.GetInt("CurrentLevel",1));
		print ("Success Call");
	}
	void failCall()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowInterstitial (SCREEN.LEVEL_FAIL); 
		}
		FirebaseAnalytics.LogEvent("LevelProgression" , "Failed" , "Level " + PlayerPrefs.GetInt("CurrentLevel",1));
		print ("fail Call");
	}
	void ShowVideo()
	{
		if(PlayerPrefs.GetInt ("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowRewardedVideo(SCREEN.GAME);
		}
		print ("Show video");
	}
}
