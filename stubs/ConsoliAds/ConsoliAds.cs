// Stand-in for the ConsoliAds ad service: it logs each banner, interstitial and rewarded video, and a rewarded video is watched to its end at once.
using System;
using ConsoliDLL;
using UnityEngine;

namespace ConsoliDLL
{
    public enum SCREEN { MAIN_MENU, PLAY, SELECTION, PAUSE, LEVEL_COMPLETE, LEVEL_FAIL, GAME }
}

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void ShowBanner(int index) { Debug.Log("ConsoliAds banner " + index); }
    public void HideBanner() { Debug.Log("ConsoliAds hide banner"); }
    public void ShowInterstitial(int index) { Debug.Log("ConsoliAds interstitial " + index); }
    public void ShowInterstitial(SCREEN screen) { Debug.Log("ConsoliAds interstitial " + screen); }

    public void ShowRewardedVideo(SCREEN screen)
    {
        Debug.Log("ConsoliAds rewarded video " + screen);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}
