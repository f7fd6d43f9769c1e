/*
 * Sells three in-app purchases through the Android purchase plugin and runs a rewarded video,
 * keeping the store buttons in line with flags saved in PlayerPrefs. Button handlers start a
 * purchase with an id and pass this object as the listener, and the plugin then calls
 * PurchaseSuccessful. That method matches the id against the three id fields, writes the flags,
 * hides the matching buttons and logs an analytics event. Start reads the same flags, so bought
 * options stay hidden in later sessions. The video path runs WatchVideo, then ShowAd, then
 * AdCallbackHandler, which grants the reward only when the ad finishes.
 */
using System.Collections;
using System.Collections.Generic;
using GSSAndroidInApp;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class PurchaseCoins : MonoBehaviour, IinAppPurchaseEvents
{
    public string UnlockedAllLevelsId = "android.test.purchased";
    public string RemoveAdds_ID;
    public string Both;
    public GameObject UnlockAllLevelsPurchase,RemoveAdds,Doboth,RewardVideoPOpup,VideoNotAvalible,RewardedVideoButton;
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so on first launch none of these blocks run and
        // every button keeps its scene state.
        if (PlayerPrefs.GetInt("AllLevelsUnlocked") == 1)
        {
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
        }


        if (PlayerPrefs.GetInt("ShowAds") == 1)
        {
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);

        }

        // The combined purchase hides all four buttons, covering what the two earlier blocks hide
        // separately.
        if (PlayerPrefs.GetInt("DidBoth") == 1)
        {
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RemoveAdds.SetActive(false);
            RewardedVideoButton.SetActive(false);
        }

    }

    public void PurchaseSuccessful(string id)
    {
        // With else-if, only the first field equal to the id is acted on, and an id matching no
        // field changes nothing.
        if (id == RemoveAdds_ID)
        {
            // A value of 1 here is what stops QuitApp from showing its interstitial.
            PlayerPrefs.SetInt("ShowAds", 1);
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Remove Ads Successfull", "Removeads");
        }
        else if (id == UnlockedAllLevelsId)
        {
            FindObjectOfType<LevelSelection>().UnlockedAllLevels();
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Unlocked all level Purchased Successfully", "UnlockAllLevels");
        }
        else if (id == Both)
        {
            // All three flags are written so that Start hides every option on the next launch.
            FindObjectOfType<MainMenu>().UnlockedAllLevels();
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            PlayerPrefs.SetInt("ShowAds", 1);
            PlayerPrefs.SetInt("DidBoth", 1);

            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Both Successfull", "Both Purchase");
        }

    }
    //watchVideoPopUp
    public void WatchVideo(string todo)
    {
        // Any other string leaves the popup as it is.
        if (todo == "showpopup")
        {
            RewardVideoPOpup.SetActive(true); // this is the popup that confirms if the user want to see the video 

        }
        else if (todo == "hidePopup")
        {
            RewardVideoPOpup.SetActive(false);

        }
        else if (todo == "showad")
        {
            ShowAd();

            RewardVideoPOpup.SetActive(false);// hides the confirm video popup

        }
    }

    public void ShowAd()
    {
        FirebaseAnalytics.LogEvent("RewardVideo", "VideoClicked", "ShowReward");
        string PLACEMENT_ID = "rewardedVideo";
        Debug.Log("rewardedvideo");
        ShowOptions options = new ShowOptions();
        // The callback is attached before the readiness check but is only reached when Show
        // actually runs.
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady(PLACEMENT_ID))
        {
            Advertisement.Show(PLACEMENT_ID, options);
        }
        else
        {
            // If no ad is ready, a notice appears and Notavail hides it again one second later.
            VideoNotAvalible.SetActive(true);
            RewardVideoPOpup.SetActive(false);
            StartCoroutine(Notavail());
            FirebaseAnalytics.LogEvent("RewardVideo", "Failed", "ShowReward");
            return;

        }
    }
    IEnumerator Notavail()
    {
        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the notice stays up
        // until time resumes.
        yield return new WaitForSeconds(1f);
        VideoNotAvalible.SetActive(false);
    }
    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished ad rewards the player; a skipped or failed ad is just logged.
                FindObjectOfType<LevelSelection>().RewardComplete();
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
    public void RestorePurchase()
    {

    }



    public void UnlockedAllLevels()
    {
        FirebaseAnalytics.LogEvent("Purchase: Unlock all levels Clicked");
        // Passing this makes the plugin report back through this class's IinAppPurchaseEvents
        // methods.
        AndroidInAppPurchases.PurchaseItem(UnlockedAllLevelsId, this);
    }
    public void RemoveAdsPermanent()
    {
        FirebaseAnalytics.LogEvent("Purchase: Remove ads Clicked");
        AndroidInAppPurchases.PurchaseItem(RemoveAdds_ID, this);
    }

    public void BothUnlock()
    {
        FirebaseAnalytics.LogEvent("Purchase: Do Both Clicked");
        AndroidInAppPurchases.PurchaseItem(Both, this);
    }

    public void BuyCoins10000()
    {
        // This literal equals the default value of UnlockedAllLevelsId, so while that field keeps
        // its default, a success here takes the unlock-all-levels branch.
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);

    }

    public void BuyCoins3000DUMMY()
    {
        Debug.Log("han");
        Debug.Log("bhai");
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
    }

    public void RestoreSuccessful()
    {
        print("Restore_Succesf");
    }

    public void transactionSuccessfulEvent(string restoreID)
    {
        print("Transaction_Succesf");
    }

}
