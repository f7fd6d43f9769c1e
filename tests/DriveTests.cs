using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveTests : Scene
{
    static readonly Vector3 Shown = new Vector3(0, 100, 0);

    static void Hit(DriveScene d, GameObject go, float speed)
    {
        d.GM.Bus.SendMessage("OnCollisionEnter", new Collision { gameObject = go, relativeVelocity = new Vector3(0, 0, speed) });
    }


    [Fact]
    public void LevelSetUpFollowsTruckLevelAndCharacter()
    {
        PlayerPrefs.SetInt("SelectedTruck", 2);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        PlayerPrefs.SetInt("CharacterNum", 2);
        DriveScene d = Drive();
        GameManager gm = d.GM;
        Transform bus = gm.Bus.transform;
        Assert.True(gm.truckColor[1].activeSelf);
        Assert.True(gm.Levels[2].activeSelf);
        Assert.Equal(gm.Levels[2].transform.Find("START").position, bus.position);
        Assert.Equal(120, gm.GetComponent<TimerScript>().countDownSeconds);
        Assert.Equal(1, gm.StopsCount);
        Assert.False(gm.EndPoint.activeSelf);
        Assert.Same(bus.Find("truck1").GetComponent<Animation>(), gm.BusDoor);
        Assert.True(bus.Find("Animals").GetChild(2).gameObject.activeSelf);
        Assert.True(bus.Find("woman").gameObject.activeSelf);
        Assert.False(bus.Find("man").gameObject.activeSelf);
        Assert.Equal("Briefing 3", d.UI.PausePanel.GetComponentInChildren<Text>().text);
        Assert.True(d.UI.engineBtn.activeSelf);
        Assert.Equal(GameManager.GameState.InGame, gm.gameState);
    }


    [Fact]
    public void EngineStartShowsGameplayUiTwoSecondsLater()
    {
        DriveScene d = Drive();
        GameObject btn = d.UI.engineBtn;
        btn.transform.localScale = new Vector3(2, 2, 2);
        d.GM.Map.SetActive(false);
        d.UI.EngineStart(btn);
        Assert.True(d.GM.EngineSound.isPlaying);
        Assert.True(d.GM.GetComponent<TimerScript>().enabled);
        Assert.False(btn.GetComponent<TweenScale>().enabled);
        Assert.Equal(new Vector3(1, 1, 1), btn.transform.localScale);
        Engine.Run(1.9f);
        Assert.True(btn.activeSelf);
        Engine.Run(1.2f);
        Assert.True(d.UI.GameplayUI.activeSelf);
        Assert.True(d.GM.Map.activeSelf);
        Assert.False(btn.activeSelf);
        Assert.Equal(Shown, d.UI.topBar.transform.localPosition);
        Assert.Equal(Shown, d.UI.bottomBar.transform.localPosition);
    }


    [Fact]
    public void CountdownFailsAtOneSecond()
    {
        DriveScene d = Drive();
        TimerScript t = d.GM.GetComponent<TimerScript>();
        t.countDownSeconds = 3;
        Engine.Run(0.2f);
        Assert.Equal("", t.countDownText.text);
        t.enabled = true;
        Engine.Run(0.2f);
        Assert.Equal("00:03", t.countDownText.text);
        Engine.Run(1.4f);
        Assert.Equal("Time Over", d.UI.gameoverText.text);
        Engine.Run(1);
        Assert.Equal("00:01", t.countDownText.text);
        Assert.Equal(Shown, d.UI.LevelFailPanel.transform.localPosition);
    }


    [Fact]
    public void StopZoneHoldsTheBusWhileTheDogCrosses()
    {
        DriveScene d = Drive();
        GameManager gm = d.GM;
        GameObject stop = d.Stop.gameObject, bar = gm.parkingImage;
        Image fill = bar.GetComponent<Image>();
        TimerScript t = gm.GetComponent<TimerScript>();
        Rigidbody body = gm.Bus.GetComponent<Rigidbody>();
        Transform dog = stop.transform.Find("Dog");
        float z = dog.position.z;
        void Stay(string message, int frames)
        {
            stop.SendMessage(message, d.BusCollider);
            for (int i = 0; i < frames; i++) { stop.SendMessage("OnTriggerStay", d.BusCollider); Engine.Frame(); }
        }
        t.enabled = true;
        d.UI.GameplayUI.SetActive(true);
        Stay("OnTriggerEnter", 0);
        Assert.True(bar.activeSelf);
        Assert.Equal(0, fill.fillAmount);
        Stay("OnTriggerStay", 20);
        Stay("OnTriggerExit", 0);
        Assert.False(bar.activeSelf);
        Assert.Equal(0, fill.fillAmount);
        Stay("OnTriggerEnter", 40);
        Assert.Equal(0.8f, fill.fillAmount, 3);
        Stay("OnTriggerStay", 20);
        Assert.Equal(1, fill.fillAmount);
        Assert.False(t.enabled);
        Assert.False(d.UI.GameplayUI.activeSelf);
        Assert.True(GameObject.Find("StopTruck").GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.1f);
        Assert.Equal(RigidbodyConstraints.FreezePosition, body.constraints);
        Engine.Run(1);
        Assert.False(dog.GetComponent<Rigidbody>().isKinematic);
        Engine.Run(6);
        Assert.True(t.enabled);
        Assert.InRange(dog.position.z - z, 1.1f, 1.3f);
        Engine.Run(2);
        Assert.Equal(90, stop.transform.Find("barrier").Find("Box002").localEulerAngles.z, 3);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.True(d.UI.GameplayUI.activeSelf);
        Assert.Equal(0, gm.StopsCount);
        Assert.True(gm.EndPoint.activeSelf);
    }

    static DriveScene End(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        DriveScene d = Drive();
        d.GM.StopDone();
        Assert.True(d.EndPoint.gameObject.activeSelf);
        d.Controller.isBraking = false;
        d.GM.Bus.SendMessage("OnTriggerStay", d.EndPoint);
        Engine.Run(1.1f);
        return d;
    }


    [Fact]
    public void EndPointAfterLastStopSucceeds()
    {
        PlayerPrefs.SetInt("CurrentLevel", 3);
        DriveScene d = Drive();
        d.GM.CheckLevelEnd();
        Assert.False(d.EndPoint.gameObject.activeSelf);
        Assert.Equal(GameManager.GameState.InGame, d.GM.gameState);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        d = End(3);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
        Assert.True(d.Controller.isBraking);
        Assert.Equal(Shown, d.UI.LevelSuccessPanel.transform.localPosition);
        Assert.Contains("Success Call", Log.ToString());
        End(2);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Coins"));
    }


    [Fact]
    public void TrafficDamagesAndWaterFails()
    {
        DriveScene d = Drive();
        GameObject car = new GameObject("Car") { tag = "TrafficCar" };
        BoxCollider box = Make<BoxCollider>("Water00");
        Hit(d, car, 20);
        Hit(d, car, 50);
        Assert.Equal(0.3f, d.GM.damageSlider.value, 4);
        Hit(d, box.gameObject, 1);
        Assert.True(box.isTrigger);
        Assert.Equal("Truck Crashed", d.UI.gameoverText.text);
        Assert.Equal(1, Time.timeScale);
        d.UI.gameoverText.text = "";
        d.GM.Bus.SendMessage("OnTriggerEnter", box);
        Assert.Equal("Truck Crashed", d.UI.gameoverText.text);
        Assert.Equal(0, Time.timeScale);
    }


    [Fact]
    public void HeightLiftsFillsAndFailsWhenFallen()
    {
        DriveScene d = Drive();
        GameObject bus = d.GM.Bus;
        LiftObjectScript lift = bus.GetComponent<LiftObjectScript>();
        Collision man = new Collision { gameObject = new GameObject("Man") { tag = "Player" } };
        void At(float y)
        {
            bus.transform.position = new Vector3(0, y, 0);
            Engine.Frame();
            bus.SendMessage("OnCollisionStay", man);
        }
        At(4);
        Assert.True(lift.isLifted);
        Assert.True(d.GM.isLifterFull);
        At(2.5f);
        Assert.True(lift.isLifted);
        Assert.False(d.GM.isLifterFull);
        At(1.5f);
        Assert.False(lift.isLifted);
        At(35);
        At(35);
        Assert.Equal(2, Log.ToString().Split("LEVEL FAILED=").Length);
        bus = Drive().GM.Bus;
        bus.transform.position = new Vector3(600, 4, 0);
        Engine.Frame();
        Assert.Equal(3, Log.ToString().Split("LEVEL FAILED=").Length);
    }


    [Fact]
    public void CountdownCarriesARoundedSixtyIntoTheMinute()
    {
        TimerScript t = Drive().GM.GetComponent<TimerScript>();
        t.countDownSeconds = 660;
        t.enabled = true;
        Engine.Frame();
        Assert.Equal("11:00", t.countDownText.text);
        Engine.Run(0.6f);
        Assert.Equal("10:59", t.countDownText.text);
    }


    [Fact]
    public void DamageOfExactlyZeroCrashes()
    {
        DriveScene d = Drive();
        d.GM.damageSlider.value = 0.25f;
        Hit(d, new GameObject("Rock") { tag = "DamageObject" }, 25);
        Assert.Equal("Truck Crashed", d.UI.gameoverText.text);
        Assert.Equal(GameManager.GameState.LevelFail, d.GM.gameState);
    }


    [Fact]
    public void LevelTenSuccessLayout()
    {
        PlayerPrefs.SetInt("CurrentLevel", 10);
        Transform panel = Drive().UI.LevelSuccessPanel.transform;
        Assert.False(panel.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -38, 0), panel.GetChild(1).localPosition);
    }
}
