/*
 * Tests for a bus-driving game's controls, menu, level flow and small behaviour scripts. Each test
 * builds fresh state through Drive(), DriveScene.Load() or Make<T>(), calls handlers directly, and
 * moves simulated time forward with Engine.Run or Engine.Frame so timed effects can be checked
 * just before and just after they fire. Log, PlayerPrefs and Application.loadedLevel carry the
 * side effects that the assertions read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveUiTests : Scene
{
	/// <summary>
	/// Steering snaps to ±0.67 and back to 0. Gas sets gear 1 and releasing it sets gear 0. With
	/// the brake held, reverse gives gear -1 and clears braking, and a second brake press then
	/// yields gear 0 with braking set.
	/// </summary>
	[Fact]
	public void ControlsSteerShiftBrakeSwapCamerasAndResetTheBus()
	{
		var d = Drive();
		var c = d.Controller;
		var b = d.GM.Bus;
		var h = c.UI_GearHandle.transform;
		c.SteerLeft();
		Assert.Equal(-0.67f, c.SteerValue);
		c.SteerRight();
		Assert.Equal(0.67f, c.SteerValue);
		c.SteerIdle();
		Assert.Equal(0, c.SteerValue);
		c.HitGasDown();
		Assert.Equal((1f, false), (c.gearNo, c.isBraking));
		c.HitGasUp();
		Assert.Equal(0, c.gearNo);
		c.isBrake(true);
		c.ReverseBtnPressed();
		Assert.Equal((-1f, false), (c.gearNo, c.isBraking));
		c.isBrake(true);
		Assert.Equal((0f, true), (c.gearNo, c.isBraking));
		c.Gear_Drive();
		// Drive, neutral and reverse set isAccelerate to 1, 0 and -1, and each one places the gear
		// handle at its own local height.
		Assert.Equal((1f, 48.7f), (c.isAccelerate, h.localPosition.y));
		c.Gear_N();
		Assert.Equal((0f, -7.5f), (c.isAccelerate, h.localPosition.y));
		c.Gear_Reverse();
		Assert.Equal((-1f, -64.3f), (c.isAccelerate, h.localPosition.y));
		// The view alternates between positions 1 and 0, and the HUD image is visible only at
		// position 0.
		c.ChangeCamera();
		Assert.Equal((1, false), (c.CamPos, c.HUDImage.activeSelf));
		c.ChangeCamera();
		Assert.Equal((0, true), (c.CamPos, c.HUDImage.activeSelf));
		// Reverse-cam alternates the camera target between the bus and its child at index 7, so
		// this check depends on the bus hierarchy's child order.
		c.ReverseCam();
		Assert.Same(b, d.GM.currentCamTarget);
		c.ReverseCam();
		Assert.Same(b.transform.GetChild(7).gameObject, d.GM.currentCamTarget);
		var r = b.GetComponent<Rigidbody>();
		// The bus is rolled 170° with yaw 200 and is moving. Reset must set its height to 2.6,
		// keep the yaw, level the roll so its up is world up, and clear its motion.
		b.transform.eulerAngles = new Vector3(0, 200, 170);
		r.velocity = r.angularVelocity = Vector3.up;
		c.ResetVehicle();
		Assert.Equal(2.6f, b.transform.position.y, 4);
		Assert.Equal(200, b.transform.eulerAngles.y, 3);
		Assert.True(b.transform.up == Vector3.up && r.velocity + r.angularVelocity == Vector3.zero);
	}

	[Fact]
	public void MenuPausesResumesLiftsLightsHornsAndLoadsLevels()
	{
		var d = Drive();
		var u = d.UI;
		var con = d.GM.controller;
		u.GameplayUI.SetActive(true);
		con.SetActive(true);
		u.PauseBtnPressed();
		// The 1.1-second waits let the pause panel reach its resting height before it is checked:
		// 100 while paused, 0 after resuming.
		Engine.Run(1.1f);
		Assert.Contains("Pause Call", Log.ToString());
		Assert.Equal((0f, 100f, false, false), (Time.timeScale, u.PausePanel.transform.localPosition.y, u.GameplayUI.activeSelf, con.activeSelf));
		u.ResumeBtnPressed();
		Engine.Run(1.1f);
		Assert.Equal((1f, 0f, true, true), (Time.timeScale, u.PausePanel.transform.localPosition.y, u.GameplayUI.activeSelf, con.activeSelf));
		var a = d.GM.Bus.transform.Find("truck").GetComponent<Animation>();
		var i = u.liftupbtn.GetComponent<RawImage>();
		// Pressing lift twice in a row still leaves it raising at speed 0.1. Only after 10.1
		// seconds does a press reverse it to -0.1 and swap the button texture.
		u.LiftUpBtnPressed();
		u.LiftUpBtnPressed();
		Assert.Equal((0.1f, true, u.liftText[0]), (a["Liftup"].speed, a.isPlaying, i.texture));
		Engine.Run(10.1f);
		u.LiftUpBtnPressed();
		Assert.Equal((-0.1f, true, u.liftText[1]), (a["Liftup"].speed, a.isPlaying, i.texture));
		// The lift button is passed in as the toggle target, so its image is the one that receives
		// the lightOff texture.
		u.LightsToggle(u.liftupbtn);
		Assert.Equal((0f, false, u.lightOff), (d.GM.Directional.intensity, d.GM.busLights.activeSelf, i.texture));
		u.hornSoundPlay();
		Assert.True(u.hornSound.isPlaying);
		u.hornSoundStop();
		Assert.False(u.hornSound.isPlaying);
		u.NextBtnPressed();
		Assert.Contains("next Call", Log.ToString());
		Assert.Contains("Analytics LevelDesignEvents Level 1 : NextClicked", Log.ToString());
		// Measured from the press, the loading screen is up at 3.9 seconds with level 3 still
		// loaded, and level 0 has loaded by 4.1 seconds.
		Engine.Run(3.9f);
		Assert.Equal((true, 3), (u.loading.activeSelf, Application.loadedLevel));
		Engine.Run(0.2f);
		Assert.Equal(0, Application.loadedLevel);
		// Restart from level 3 is expected to load index 2, and home loads index 0.
		Application.loadedLevel = 3;
		u.RestartBtnPressed();
		Assert.Equal(2, Application.loadedLevel);
		u.HomeBtnPressed();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CamTargetSwapsAndWarningShowsForTwoSeconds()
	{
		var g = Drive().GM;
		g.ChangeCamTarget();
		Assert.Same(g.CamPos, g.currentCamTarget);
		g.ChangeCamTarget();
		Assert.Same(g.Bus, g.currentCamTarget);
		// The warning is still visible at 1.9 seconds and hidden by 2.1 seconds.
		g.ShowWarningText();
		Engine.Run(1.9f);
		Assert.True(g.WarningText.activeSelf);
		Engine.Run(0.2f);
		Assert.False(g.WarningText.activeSelf);
	}

	[Fact]
	public void UnloadingFreesTheAnimalAndEndsTheLevelThreeSecondsLater()
	{
		var g = Drive().GM;
		var t = g.GetComponent<TimerScript>();
		t.enabled = true;
		g.StopsCount = 0;
		// The same vector is assigned to the animal camera and kept as the expected starting
		// position of the ending camera.
		var at = g.AnimalCam.transform.position = new Vector3(5, 2, 0);
		// With StopsCount at 0, arrival freezes the bus, disables the timer, plays the door's
		// close clip backwards from its end, and releases the animal from its parent.
		g.TruckReached();
		var a = g.CurrentAnimal;
		var door = g.BusDoor;
		Assert.Equal((100f, -0.5f, 1f), (g.CameraMain.GetComponent<Camera>().farClipPlane, door["close"].speed, door["close"].time));
		Assert.True(g.AnimalCam.activeSelf && door.isPlaying && !t.enabled && g.controller.activeSelf && g.Bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(g.Levels[0].transform.Find("AnimalEnd").gameObject.activeSelf && a.activeSelf && a.transform.parent == null);
		g.HorseReached();
		Assert.True(GameObject.Find("Levelcompletesound").GetComponent<AudioSource>().isPlaying && a.GetComponent<Animation>().isPlaying);
		Assert.True(g.endingCam.activeSelf && g.endingCam.transform.position == at);
		Assert.False(Object.FindObjectOfType<CanMoveAnimal>().canMove || g.controller.activeSelf);
		// For about 3 seconds the ending camera moves and no coins are paid. By 3.1 seconds level
		// 2 is unlocked and 2000 coins are stored.
		Engine.Run(2.9f);
		Assert.True(g.endingCam.transform.position != at && PlayerPrefs.GetInt("Coins") == 0);
		Engine.Run(0.2f);
		Assert.Equal((2, 2000), (PlayerPrefs.GetInt("UnlockedLevel"), PlayerPrefs.GetInt("Coins")));
	}

	[Fact]
	public void CarButtonsSetInputsBrakeLightsAndTruckCamera()
	{
		var u = Make<CarUI>();
		var car = u.SelectedCar = Make<AxisCarController>();
		u.l1 = new GameObject();
		u.l2 = new GameObject();
		var cc = Make<CarCamerasController>();
		u.truckCam = cc.gameObject.AddComponent<Camera>();
		// SteerLeft gives -1 and SteerRight then gives 1. Braking switches on both brake lights,
		// and the No* calls zero every input and switch the lights off.
		u.SteerLeft();
		Assert.Equal(-1, car.steerInputN);
		u.SteerRight();
		u.Accelerate();
		u.Brake();
		Assert.Equal((1f, 1f, 1f, true, true), (car.steerInputN, car.throttleInputN, car.brakeInputN, u.l1.activeSelf, u.l2.activeSelf));
		u.NoSteer();
		u.NoAccelerate();
		u.NoBrake();
		Assert.Equal((0f, 0f, 0f, false, false), (car.steerInputN, car.throttleInputN, car.brakeInputN, u.l1.activeSelf, u.l2.activeSelf));
		u.cameraChange();
		Assert.True(cc.cam);
	}

	[Fact]
	public void IndicatorBlinksRotatorTurnsManWalksAndOnlyThePlayerFellsHim()
	{
		var bus = DriveScene.Load().GM.Bus;
		var ind = Make<Renderer>();
		ind.gameObject.AddComponent<IndicatorScript>();
		var rot = Make<RotateScript>().transform;
		var man = Make<Animator>().gameObject;
		var mb = man.AddComponent<Rigidbody>();
		man.AddComponent<ManWalk>();
		man.AddComponent<ManCollision>();
		Engine.Frame();
		// After one frame the expected yaw is 0.2 × 0.02 radians, about 0.229°.
		Assert.Equal(0.2f * 0.02f * Mathf.Rad2Deg, rot.eulerAngles.y, 3);
		Assert.Equal(RigidbodyConstraints.FreezeRotation, mb.constraints);
		// The indicator renderer is off after 0.5 seconds and back on after 1 second.
		Engine.Run(0.5f);
		Assert.False(ind.enabled);
		Engine.Run(0.5f);
		Assert.True(ind.enabled);
		man.SendMessage("OnCollisionEnter", new Collision { gameObject = ind.gameObject });
		// A destroyed Unity object tests false, so the man survives hitting another object and is
		// gone after touching the bus.
		Assert.True(man);
		man.SendMessage("OnCollisionEnter", new Collision { gameObject = bus });
		Assert.False(man);
	}

	[Fact]
	public void MilkIsFilledDroppedAndTheTankerUnloadsThreeTimesToCompleteTheDrive()
	{
		var p = DriveScene.Load().BusCollider;
		var bottles = Make<Text>("MilkBottleNum");
		var drops = Make<Text>("DropPoints_Num");
		Make<Slider>("FillSlider");
		var s = Make<Renderer>("MilkShop").gameObject;
		s.AddComponent<BoxCollider>();
		var shop = s.AddComponent<MilkManager>();
		shop.MilkBottles_Required = 1;
		var tank = Make<Image>();
		var cu = Make<ParticleEmitter>().gameObject;
		cu.AddComponent<Renderer>();
		cu.AddComponent<BoxCollider>();
		var m = cu.AddComponent<MilkCustomer>();
		shop.TankFill_Slider = m.TankFill_Slider = tank.gameObject;
		m.MilkDrop_Slider = Make<Slider>().gameObject;
		var farm = Object.Instantiate(cu);
		var farm2 = Object.Instantiate(cu);
		var van = Make<BoxCollider>();
		van.tag = "Vehicle";
		var vr = van.gameObject.AddComponent<Rigidbody>();
		vr.velocity = Vector3.right * 3;
		// Sends one trigger-stay message per frame, but only while the collider is enabled, so a
		// trigger that disables itself stops receiving.
		void Stay(GameObject o, Collider c, int n) { for (; n > 0; n--) { if (o.GetComponent<Collider>().enabled) o.SendMessage("OnTriggerStay", c); Engine.Frame(); } }
		Engine.Frame();
		Stay(s, van, 55);
		Assert.Equal((true, "1", "0/1"), (shop.isFilled, bottles.text, drops.text));
		// After 155 frames at speed 3 the shop reports no drop points left. The bottle is counted
		// as delivered only after 155 more frames at speed 1.
		Stay(cu, van, 155);
		Assert.Equal(0, shop.DropPointsLeft);
		vr.velocity = Vector3.up;
		Stay(cu, van, 155);
		Assert.Equal(("0", "1/1", 2, 2000), (bottles.text, drops.text, PlayerPrefs.GetInt("UnlockedLevel"), PlayerPrefs.GetInt("Coins")));
		// Expected tank levels as the bus alternates: 0.7 after the shop, about 0.5 and then 1 at
		// the first farm, and 0.3 back at the shop with coins unchanged. After the second farm and
		// the shop, the tank reads 0 and the coins reach 4000.
		Stay(s, p, 250);
		Assert.Equal(0.7f, tank.fillAmount);
		Stay(farm, p, 250);
		Assert.Equal(0.5f, tank.fillAmount, 1);
		Stay(farm, p, 255);
		Assert.Equal(1, tank.fillAmount);
		Stay(s, p, 1);
		Assert.True(tank.fillAmount > 0.69f);
		Stay(s, p, 260);
		Assert.Equal((0.3f, 2000), (tank.fillAmount, PlayerPrefs.GetInt("Coins")));
		Stay(farm2, p, 505);
		Stay(s, p, 260);
		Assert.Equal((0f, 4000), (tank.fillAmount, PlayerPrefs.GetInt("Coins")));
	}
}
