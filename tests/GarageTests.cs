/*
 * Drives the truck garage and the character selection screen through their public button methods,
 * then checks coins, saved PlayerPrefs, lock icons and timed popups after each step. Each test
 * builds its objects with Make from Scene and seeds PlayerPrefs. It then calls Engine.Frame once,
 * so start-up code runs before any button call. Timed behaviour is checked by advancing Engine.Run
 * by set amounts of game time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Scene
{
    /// <summary>
    /// Bare object for fields where the test only checks activeSelf.
    /// </summary>
    static GameObject N() => new GameObject();


    [Fact]
    public void TruckTwoIsBoughtAndTooFewCoinsWarnForHalfASecond()
    {
        // Created by name before the garage, so an object called BtnTap exists when the garage
        // starts; no reference is kept.
        Make<AudioSource>("BtnTap");
        truckSelection garage = Make<truckSelection>();
        garage.coinsTxt = Make<Text>();
        garage.bus = new[] { new GameObject(), new GameObject(), new GameObject() };
        garage.locks = new[] { new GameObject(), new GameObject(), new GameObject() };
        garage.Select = N(); garage.leftBtn = N(); garage.rightBtn = N();
        garage.trucks = garage.truckUI = N(); garage.characters = garage.characterUI = N();
        garage.notEnoughCoins = new GameObject();
        // With 6200 coins, buying truck two must leave 1200, so it costs 5000 here and the
        // remainder is too little for truck three.
        PlayerPrefs.SetInt("Coins", 6200);
        // One frame runs start-up, so locks and the coin text are set before any button is
        // pressed.
        Engine.Frame();
        garage.right();
        Assert.True(garage.locks[1].activeSelf);
        garage.buy2();
        Assert.Equal("1200", garage.coinsTxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("truck2"));
        Assert.False(garage.locks[1].activeSelf);
        // With 1200 coins left this purchase must fail and raise the warning without touching
        // coins.
        garage.buy3();
        Assert.True(garage.notEnoughCoins.activeSelf);
        // The warning is expected to hide itself after half a second of game time.
        Engine.Run(0.5f);
        Assert.False(garage.notEnoughCoins.activeSelf);
        // The third truck is the last of the three entries in bus and still locked, so Select and
        // the right arrow are both hidden.
        garage.right(); Assert.True(garage.locks[2].activeSelf && !garage.Select.activeSelf && !garage.rightBtn.activeSelf);
        // Back on truck two, selecting stores 2 in SelectedTruck and hides Select for the truck
        // already chosen.
        garage.left(); garage.selectBtn();
        Assert.True(PlayerPrefs.GetInt("SelectedTruck") == 2 && !garage.Select.activeSelf);
        // At the first truck the left arrow hides and Select shows again.
        garage.left(); Assert.True(garage.Select.activeSelf && !garage.leftBtn.activeSelf);
        // The two tabs are exclusive: showing one panel hides the other.
        garage.charactersSelected(); Assert.True(garage.characters.activeSelf && !garage.trucks.activeSelf);
        garage.trucksSelected(); Assert.True(garage.trucks.activeSelf && !garage.characters.activeSelf);
    }


    [Fact]
    public void CharactersSlideOneAtATimeAreBoughtSelectedAndLeadOn()
    {
        // callOtherAds is found by name; next() later logs an interstitial through it.
        Make<AudioSource>("BtnTap"); Make<callOtherAds>("callOtherAds");
        var l = Make<LifterSelection>(); l.coinsTxt = Make<Text>();
        (l.truckSelection = N()).AddComponent<truckSelection>().enabled = false;
        // The tween is disabled so only the selection script moves it; its to point is the slide
        // target for the second character.
        var tw = Make<TweenPosition>(); tw.enabled = false; tw.to = Vector3.right; l.lifterPanel = tw.gameObject;
        var a = Make<Animator>(); l.Characters = new[] { N(), a.gameObject };
        l.locks = new[] { N(), N() }; l.rightBtn = N(); l.leftBtn = N(); l.selectButton = N(); l.NotEnoughCoins = N(); l.loadingimage = N();
        // One clip per character; selecting character two must play clip index 1.
        var au = l.SelectionSoundObj = Make<AudioSource>(); l.SelectionSounds = new[] { new AudioClip(), new AudioClip() };
        // With 1500 coins, buying character two must leave 500, so it costs 1000 and a second
        // attempt fails.
        PlayerPrefs.SetInt("Coins", 1500); Engine.Frame();
        // Right then left in the same frame: only one slide is accepted, so after 1.1 s the panel
        // rests at tw.to, not back at zero.
        l.RightBtnPressed(); l.LeftButtonPressed(); Engine.Run(1.1f);
        Assert.True(tw.transform.localPosition == tw.to && l.locks[1].activeSelf && !l.rightBtn.activeSelf);
        l.buy2Btn(); Assert.Equal("500", l.coinsTxt.text);
        Assert.True(l.selectButton.activeSelf && !l.locks[1].activeSelf);
        // Pressing buy again still reaches the coin check, since 500 is below the price.
        l.buy2Btn(); Assert.True(l.NotEnoughCoins.activeSelf);
        Engine.Run(0.5f); Assert.False(l.NotEnoughCoins.activeSelf);
        l.SelectBtnPressed(); Assert.Equal(2, PlayerPrefs.GetInt("CharacterNum"));
        Assert.True(au.isPlaying && au.clip == l.SelectionSounds[1]);
        // The isSelected flag on that character's Animator is cleared after two seconds.
        Assert.True(a.GetBool("isSelected")); Engine.Run(2); Assert.False(a.GetBool("isSelected"));
        l.LeftButtonPressed(); Engine.Run(1.1f);
        Assert.True(tw.transform.localPosition == Vector3.zero && l.selectButton.activeSelf);
        l.next(); Assert.True(l.loadingimage.activeSelf); Assert.Contains("interstitial SELECTION", Log.ToString());
        // Scene 2 loads only once about 4 s have passed: at 3.9 s the level is still 0.
        Engine.Run(3.9f); Assert.Equal(0, Application.loadedLevel); Engine.Run(0.1f);
        Assert.Equal(2, Application.loadedLevel);
        l.back(); Assert.Equal(0, Application.loadedLevel);
    }


    [Fact]
    public void UnlockAllWaitsForThePurchase()
    {
        // No coins or character objects are set; unlock-all goes through the purchase path alone.
        var l = Make<LifterSelection>(); l.UnlockAllId = "all"; l.lockImage = N(); l.unlockAll = N();
        l.UnlockAllBtnPressed();
        // The request is logged as unpaid and nothing unlocks until PurchaseSuccessful reports the
        // matching id.
        Assert.Contains("requested all: unpaid", Log.ToString()); Assert.True(PlayerPrefs.GetInt("Lifter2Unlock") == 0 && l.lockImage.activeSelf);
        l.PurchaseSuccessful("all"); for (int i = 1; i < 4; i++) Assert.Equal(1, PlayerPrefs.GetInt("Lifter" + i + "Unlock"));
        Assert.False(l.lockImage.activeSelf || l.unlockAll.activeSelf);
    }


    [Fact]
    public void RewardedVideoAddsCoinsUnlessAdsAreRemoved()
    {
        Make<callOtherAds>("callOtherAds"); var l = Make<LifterSelection>();
        // 100 coins plus one rewarded video gives 1600, so each video is worth 1500.
        var r = Make<RewardScript>(); r.coins = Make<Text>(); PlayerPrefs.SetInt("Coins", 100);
        l.video(); Assert.Equal("1600", r.coins.text);
        // With ShowAds at 1, a second video adds nothing.
        PlayerPrefs.SetInt("ShowAds", 1); l.video(); Assert.Equal(1600, PlayerPrefs.GetInt("Coins"));
    }
}
