/*
 * Checks the main menu, level selection, purchases, exit popup, ad calls, language list and a UI
 * button helper. Menu and Sel build each screen from bare objects and create the audio objects the
 * game looks up by name. Buy wires the purchase popups. Open treats a level button as unlocked
 * when it is interactable and its first child is hidden. Most assertions count substrings in the
 * captured console log with N, so each logged line stands for an ad, analytics, store or scene
 * request.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    AudioSource bg, tap;
    static GameObject G() => new GameObject();
    /// <summary>
    /// Splitting on s yields one more piece than there are matches, e.g. two matches give three
    /// pieces, so the count is pieces minus one.
    /// </summary>
    int N(string s) => Log.ToString().Split(s).Length - 1;
    MainMenu Menu()
    {
        tap = Make<AudioSource>("BtnTap");
        Make<callOtherAds>("callOtherAds");
        // Created by name only; no reference is kept.
        new GameObject("Main Camera");
        bg = Make<AudioSource>("BGsound");
        var m = Make<MainMenu>();
        m.manAnim = Make<Animator>();
        m.SoundBtn = Make<RawImage>().gameObject;
        m.SoundText = new[] { new Texture(), new Texture() };
        m.Buttons = G(); m.Loading = G(); m.LS = G();
        m.feedbackPopup = Make<TweenScale>().gameObject;
        return m;
    }
    LevelSelection Sel(int n)
    {
        Make<AudioSource>("BtnTap");
        var s = Make<LevelSelection>();
        s.MainCamera = G(); s.loadingimage = G(); s.MM = G(); s.LS = G();
        s.LevelButtons = new GameObject[n];
        // Each button starts non-interactable with one child, the lock that Open checks.
        for (int i = 0; i < n; i++) { var b = Make<Button>(); b.interactable = false; G().transform.parent = b.transform; s.LevelButtons[i] = b.gameObject; }
        return s;
    }
    static bool Open(LevelSelection s, int i) { var b = s.LevelButtons[i]; return b.GetComponent<Button>().interactable && !b.transform.GetChild(0).gameObject.activeSelf; }
    PurchaseCoins Buy()
    {
        var p = Make<PurchaseCoins>();
        p.RemoveAdds_ID = "ads"; p.Both = "both";
        p.UnlockAllLevelsPurchase = G(); p.RemoveAdds = G(); p.Doboth = G(); p.RewardVideoPOpup = G(); p.VideoNotAvalible = G(); p.RewardedVideoButton = G();
        return p;
    }
    /// <summary>
    /// True while any purchase offer or the rewarded video button is still shown.
    /// </summary>
    static bool Shown(PurchaseCoins p) => p.UnlockAllLevelsPurchase.activeSelf || p.RemoveAdds.activeSelf || p.Doboth.activeSelf || p.RewardedVideoButton.activeSelf;

    [Fact]
    public void LogoEndShowsAdsAndHidesLogoAndLaterLoadsHideIt()
    {
        // OnAnimDone is static, so it is reset to make the first load play the logo.
        LogoAnim.OnAnimDone = false;
        GameObject l = null;
        void Load() => Engine.LoadScene(0, () => { l = G(); G().AddComponent<LogoAnim>().transform.parent = l.transform; });
        Load();
        // Simulates the logo animation finishing.
        l.transform.GetChild(0).gameObject.SendMessage("OnAnimEnd");
        Assert.False(l.activeSelf);
        Assert.Equal(1, N("banner 9"));
        Assert.Equal(1, N("interstitial 0"));
        // A second load hides the logo at once and requests the banner and interstitial again.
        Load();
        Assert.False(l.activeSelf);
        Assert.Equal(2, N("banner 9"));
        Assert.Equal(2, N("interstitial 0"));
        // With ShowAds at 1 the logo still hides; by then the log must name ConsoliAds four times
        // in all.
        PlayerPrefs.SetInt("ShowAds", 1);
        Load();
        Assert.False(l.activeSelf);
        Assert.Equal(4, N("ConsoliAds"));
    }

    [Fact]
    public void MenuStartFadesMusicInFlipsSplashAndSoundOffStopsIt()
    {
        // Music is already playing before the first frame, so the fade-in has something to raise.
        var m = Menu(); bg.Play();
        Engine.Frame();
        Assert.True(m.manAnim.GetBool("splash"));
        Assert.Same(m.SoundText[1], m.SoundBtn.GetComponent<RawImage>().texture);
        // At 0.5 s the volume is still rising; by 1.1 s the TweenVolume has been removed.
        Engine.Run(0.5f);
        Assert.True(bg.volume < 1 && bg.isPlaying);
        Engine.Run(0.6f);
        Assert.Null(bg.GetComponent<TweenVolume>());
        // splash is off at 3.1 s of total time and on again by 6.1 s.
        Engine.Run(2);
        Assert.False(m.manAnim.GetBool("splash"));
        Engine.Run(3);
        Assert.True(m.manAnim.GetBool("splash"));
        // Sound saved as 0 before the reload makes start show the off icon and stop the music.
        PlayerPrefs.SetInt("Sound", 0);
        Engine.LoadScene(0, () => m = Menu());
        bg.Play();
        Engine.Frame();
        Assert.Same(m.SoundText[0], m.SoundBtn.GetComponent<RawImage>().texture);
        Assert.False(bg.isPlaying);
    }

    [Fact]
    public void PlayShowsLoadingAndAdThenLevelsAfterTenSeconds()
    {
        PlayerPrefs.SetInt("Sound", 1);
        var m = Menu(); m.LS.SetActive(false); m.Loading.SetActive(false);
        // Given a parent so the test can see Play detach the music.
        bg.transform.parent = G().transform;
        Engine.Frame();
        m.PlayBtnPressed();
        Assert.True(tap.isPlaying && m.Loading.activeSelf);
        Assert.Null(bg.transform.parent);
        Assert.Equal(1, N("interstitial PLAY"));
        Assert.Equal(1, N("MainMenuDesignEvents Level0 : PlayClicked"));
        // Levels appear only after about 10 s: not at 9.9 s, but by 10.1 s.
        Engine.Run(9.9f);
        Assert.False(m.LS.activeSelf);
        Engine.Run(0.2f);
        Assert.True(m.LS.activeSelf);
        Assert.False(m.Buttons.activeSelf || m.Loading.activeSelf);
    }

    [Fact]
    public void SoundButtonTogglesSoundIconAndMusic()
    {
        var m = Menu(); var i = m.SoundBtn.GetComponent<RawImage>();
        Engine.Frame();
        Assert.True(bg.isPlaying);
        m.SoundBtnPressed();
        Assert.True(tap.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Same(m.SoundText[0], i.texture);
        Assert.False(bg.isPlaying);
        m.SoundBtnPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Same(m.SoundText[1], i.texture);
        Assert.True(bg.isPlaying);
    }

    [Fact]
    public void EveryThirdStartAsksForFeedbackUntilRatedAndRateAndMoreGamesOpenTheStore()
    {
        MainMenu m = null;
        // Reloads the menu, lets 1.1 s pass and reports whether the popup grew to its tween target
        // and the buttons hid.
        bool Asked()
        {
            Engine.LoadScene(0, () => { m = Menu(); var t = m.feedbackPopup.GetComponent<TweenScale>(); t.to = new Vector3(2, 2, 2); t.enabled = false; });
            Engine.Run(1.1f);
            return !m.Buttons.activeSelf && m.feedbackPopup.transform.localScale.x == 2;
        }
        bool Closed() { Engine.Run(1.1f); return m.Buttons.activeSelf && m.feedbackPopup.transform.localScale.x == 1; }
        // Only every third start asks.
        Assert.False(Asked() || Asked());
        Assert.True(Asked());
        m.NotNowPressed();
        Assert.True(Closed());
        // The default of 3 proves the key exists: NotNow stores 0 and the cycle of three starts
        // again.
        Assert.Equal(0, PlayerPrefs.GetInt("FeedbackCount", 3));
        Assert.False(Asked() || Asked());
        Assert.True(Asked());
        // Each button logs one store page and one analytics event.
        m.RateBtnPressed(); m.MoreGameBtnPressed();
        foreach (var x in new[] { "details?id=com.example.offroaddrive.transporttruck", "Level0 : RateUsClicked", "developer?id=Example+Studio", "Level0 : MoreAppsClicked" }) Assert.Equal(1, N(x));
        Assert.True(Closed());
        // Once rated, later starts no longer ask.
        Assert.False(Asked() || Asked() || Asked());
    }

    [Fact]
    public void LevelButtonsOpenToUnlockedLevelBackShowsMenuAndChosenLevelLoadsGarage()
    {
        // UnlockedLevel 2 opens the first two of the four buttons.
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        var s = Sel(4); s.loadingimage.SetActive(false); s.MM.SetActive(false);
        Engine.Frame();
        Assert.True(Open(s, 0) && Open(s, 1));
        Assert.False(Open(s, 2) || Open(s, 3));
        s.BackBtnPressed();
        Assert.True(s.MM.activeSelf);
        Assert.False(s.LS.activeSelf);
        // Choosing level 3 stores it and loads scene 1 after about 4 s: nothing at 3.9 s.
        s.LevelSelectBtnPressed(3);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(s.loadingimage.activeSelf);
        Engine.Run(3.9f);
        Assert.Equal(0, N("LoadLevel 1"));
        Engine.Run(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void WatchedVideoUnlocksOneMoreLevelUpToTheLastButton()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        var s = Sel(3); var p = Buy(); var w = p.RewardVideoPOpup;
        w.SetActive(false);
        Engine.Frame();
        // WatchVideo takes a command string; an unknown one such as dance leaves the popup as it
        // is, and hiding alone requests no ad.
        p.WatchVideo("showpopup");
        Assert.True(w.activeSelf);
        p.WatchVideo("dance");
        Assert.True(w.activeSelf);
        p.WatchVideo("hidePopup");
        Assert.False(w.activeSelf);
        Assert.Equal(0, N("Unity Ads"));
        p.WatchVideo("showpopup");
        // showad hides the popup, logs one rewarded video and raises UnlockedLevel from 2 to 3,
        // opening the third button.
        p.WatchVideo("showad");
        Assert.False(w.activeSelf);
        Assert.Equal(1, N("Unity Ads show rewardedVideo"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Open(s, 2));
        // With all three buttons open, another video leaves UnlockedLevel at 3.
        p.WatchVideo("showad");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void UnpaidPurchasesChangeNothingPaidOnesUnlockAndRemoveAds()
    {
        PurchaseCoins p = null; LevelSelection s = null;
        // Rebuilds the menu, ten level buttons and the purchase popups in scene 0, then runs one
        // frame.
        void Load() { Engine.LoadScene(0, () => { var m = Menu(); s = Sel(10); m.Levels = s.LevelButtons; p = Buy(); }); Engine.Frame(); }
        Load();
        // Five requests with no payment each log unpaid and unlock nothing.
        p.UnlockedAllLevels(); p.RemoveAdsPermanent(); p.BothUnlock(); p.BuyCoins10000(); p.BuyCoins3000DUMMY();
        Assert.Equal(5, N(": unpaid"));
        Assert.True(p.Doboth.activeSelf);
        Assert.False(Open(s, 1));
        // The remove-ads id sets ShowAds to 1 and hides the ads and combined offers, but keeps the
        // unlock-all offer.
        p.PurchaseSuccessful("ads");
        Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
        Assert.False(p.RemoveAdds.activeSelf || p.Doboth.activeSelf);
        Assert.True(p.UnlockAllLevelsPurchase.activeSelf);
        p.PurchaseSuccessful(p.UnlockedAllLevelsId);
        Assert.True(Open(s, 9));
        Assert.Equal(1, PlayerPrefs.GetInt("AllLevelsUnlocked"));
        Assert.False(Shown(p));
        // After a reload every offer stays hidden, since the flags persist in PlayerPrefs.
        Load();
        Assert.False(Shown(p));
        // With prefs cleared, the combined purchase alone sets all three flags and unlocks all ten
        // levels.
        PlayerPrefs.DeleteAll();
        Load();
        p.PurchaseSuccessful("both");
        Assert.True(Open(s, 9));
        Assert.Equal(10, PlayerPrefs.GetInt("UnlockedLevel"));
        foreach (var k in new[] { "ShowAds", "AllLevelsUnlocked", "DidBoth" }) Assert.Equal(1, PlayerPrefs.GetInt(k));
        Assert.False(Shown(p));
    }

    [Fact]
    public void TwoQuickEscapesShowExitPopupAndFirstQuitAppIsKept()
    {
        var q = Make<QuitApp>(); var e = q.ExitPopup = G(); e.SetActive(false);
        Engine.Frame();
        // Escapes 0.4 s apart never open the popup; two in consecutive frames do.
        for (int i = 0; i < 2; i++) { Engine.ReleaseKey(KeyCode.Escape); Engine.Run(0.4f); }
        Assert.False(e.activeSelf);
        Engine.ReleaseKey(KeyCode.Escape); Engine.Frame();
        Engine.ReleaseKey(KeyCode.Escape); Engine.Frame();
        Assert.True(e.activeSelf);
        // Opening the popup pauses time and logs interstitial 7; ExitNo restores a time scale of
        // 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, N("interstitial 7"));
        q.ExitNo();
        Assert.Equal(1, Time.timeScale);
        Assert.False(e.activeSelf);
        q.ExitYes();
        Assert.Equal(1, N("Quit"));
        // A second QuitApp is destroyed on its first frame and tests false as a Unity object,
        // while q survives the scene change.
        var q2 = Make<QuitApp>();
        Engine.Frame();
        Assert.False(q2);
        q.ChangeToGamePlay();
        Assert.Equal(1, N("LoadLevel GamePlay"));
        Assert.True(q);
    }

    [Fact]
    public void AdCallsRequestAdsOnlyWithAdsOnAndLogProgression()
    {
        GameObject a = null;
        // In scene 2 the ad object logs one hide banner on its first frame.
        Engine.LoadScene(2, () => a = Make<callOtherAds>("callOtherAds").gameObject);
        Engine.Frame();
        Assert.Equal(1, N("hide banner"));
        PlayerPrefs.SetInt("CurrentLevel", 4);
        string[] c = { "MainMenuCall", "PlayCall", "nextCall", "SelectionCall", "pauseCall", "successCall", "failCall", "ShowVideo" };
        // Among these eight calls, interstitial PLAY is expected twice, and the success and fail
        // calls log progression for CurrentLevel 4.
        foreach (var x in c) a.SendMessage(x);
        foreach (var x in new[] { "MAIN_MENU", "SELECTION", "PAUSE", "LEVEL_COMPLETE", "LEVEL_FAIL" }) Assert.Equal(1, N("interstitial " + x));
        Assert.Equal(2, N("interstitial PLAY"));
        Assert.Equal(2, N("hide banner"));
        Assert.Equal(1, N("rewarded video GAME"));
        Assert.Equal(1, N("LevelProgression Completed Level 4"));
        Assert.Equal(1, N("LevelProgression Failed Level 4"));
        // With ShowAds at 1 the log must name ConsoliAds ten times in all, and the failed level is
        // still logged.
        PlayerPrefs.SetInt("ShowAds", 1);
        foreach (var x in c) a.SendMessage(x);
        Assert.Equal(10, N("ConsoliAds"));
        Assert.Equal(2, N("Failed Level 4"));
    }

    [Fact]
    public void LanguagePopupListsKnownLanguagesAndSetsPickedOne()
    {
        // Both fields are static, so they are cleared at the end for later tests.
        Localization.knownLanguages = new[] { "English", "French" };
        Localization.language = "French";
        var p = Make<UIPopupList>(); p.items.Add("Old"); p.gameObject.AddComponent<LanguageSelection>();
        Engine.Frame();
        Assert.Equal(new[] { "English", "French" }, p.items);
        Assert.Equal("French", p.value);
        p.value = "English";
        Assert.Equal("English", Localization.language);
        // With no known languages, the list keeps its existing items.
        Localization.knownLanguages = null;
        var q = Make<UIPopupList>(); q.items.Add("Old"); q.gameObject.AddComponent<LanguageSelection>();
        Engine.Frame();
        Assert.Equal(new[] { "Old" }, q.items);
        Localization.language = null;
    }

    [Fact]
    public void ButtonClickSetsTargetActiveByState()
    {
        var b = Make<UIButtonActivate>(); var t = b.target = G(); t.SetActive(false);
        b.gameObject.SendMessage("OnClick");
        Assert.True(t.activeSelf);
        b.state = false;
        b.gameObject.SendMessage("OnClick");
        Assert.False(t.activeSelf);
        // A click with a null target is expected to pass without throwing.
        b.target = null;
        b.gameObject.SendMessage("OnClick");
    }
}
