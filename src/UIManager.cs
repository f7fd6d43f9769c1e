/*
 * Drives the in-game menus and buttons. It handles pause and resume by setting the time scale,
 * restart, next and home scene loads, the success and fail panels, the engine start button, the
 * lights toggle, the horn and the lifter animation. Button taps play a sound only when the
 * PlayerPrefs key "Sound" is 1. StopCollision uses EnableGamePlayUI and DisableGamePlayUI to hide
 * the controls and map during stops. Start immediately calls StartBtnPressed, so GameManager
 * starts the game as the scene loads.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using Firebase.Analytics;

public class UIManager : MonoBehaviour {
	public GameObject Lifter;
	bool isLifterUp=false;
	GameManager GM;
	public GameObject liftupbtn;
	public Texture[] liftText;
	AudioSource btnTap;
	public GameObject engineBtn;
	public AudioSource hornSound;
	public GameObject GameplayUI;
	public GameObject PausePanel;

	public GameObject LevelSuccessPanel;
	public GameObject LevelFailPanel;

	public Texture lightOn;
	public Texture lightOff;
	bool isLightOn;


	public Text gameoverText;
	public GameObject topBar;
	public GameObject bottomBar;
	public GameObject loading;
	// Use this for initialization
	void Start () {
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		Lifter = GM.Bus;
		// From level 10 on, the first child of the success panel is hidden and the second is moved
		// to y = -38.
		if(GM.CurrentLevelNum >= 10){
			LevelSuccessPanel.transform.GetChild(0).gameObject.SetActive(false);
			LevelSuccessPanel.transform.GetChild(1).localPosition = new Vector3(0, -38 , 0);
		}


		// Levels are numbered from 1, so level 1 reads pauseBriefings[0].
		PausePanel.transform.Find ("PauseText").GetComponent<Text>().text = GM.pauseBriefings [GM.CurrentLevelNum - 1];
		StartBtnPressed ();
	}
	public void LiftUpBtnPressed()
	{	if(PlayerPrefs.GetInt("Sound")==1){
			btnTap.Play ();
		}
	Animation anim = Lifter.GetComponentInChildren<Animation>();
	// Presses are ignored while the animation is playing. Raising plays "Liftup" forward at speed
	// 0.1 and shows liftText[0].
	if(anim.isPlaying==false && isLifterUp == false)
		{
			anim["Liftup"].speed =0.1f;
			anim.Play("Liftup");
			isLifterUp =true;
			liftupbtn.GetComponent<RawImage>().texture = liftText[0];

		}
		else if(anim.isPlaying==false && isLifterUp == true)
		{
		isLifterUp =false;
		// Lowering plays the same clip backwards from its end at speed -0.1 and shows liftText[1].
		anim["Liftup"].speed =-0.1f;
		anim["Liftup"].time = anim["Liftup"].length;
		anim.Play("Liftup");	
		liftupbtn.GetComponent<RawImage>().texture = liftText[1];
			
		}
	}
	public void PauseBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1){
			btnTap.Play ();
		}
		GameObject.Find ("callOtherAds").SendMessage ("pauseCall");
		Time.timeScale =0;
		PausePanel.GetComponent<TweenPosition>().PlayForward();
		DisableGamePlayUI();
		// The controller's state is recorded only when it is active; otherwise wasConActive keeps
		// its earlier value.
		if (GM.controller.activeSelf == true) {
			wasConActive = GM.controller.activeSelf;
			GM.controller.SetActive (false);
		}
	}
	public void ResumeBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1){
			btnTap.Play ();
		}
		Time.timeScale =1;
		PausePanel.GetComponent<TweenPosition>().PlayReverse();
		EnableGamePlayUI();
		if (wasConActive) {
			GM.controller.SetActive (true);
		}
		
	}
	public void RestartBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1){
			btnTap.Play ();
		}
		Time.timeScale =1;
		loading.SetActive (true);
		// Loads the scene whose build index is one below the current one.
		Application.LoadLevel(Application.loadedLevel-1);
	}
	public void NextBtnPressed()
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		// The time scale is restored first, because the 4-second wait in wait() uses scaled time
		// and would not finish at scale 0.
		Time.timeScale = 1;
		GameObject.Find ("callOtherAds").SendMessage ("nextCall");
		loading.SetActive (true);
		StartCoroutine (wait ());
		FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level "+PlayerPrefs.GetInt("CurrentLevel",1).ToString(), ": NextClicked");
	}
	IEnumerator wait(){
		yield return new WaitForSeconds (4);
		Application.LoadLevel(0);
	}
	public void HomeBtnPressed()
	{
		if(PlayerPrefs.GetInt("Sound")==1){
			btnTap.Play ();
		}
		Time.timeScale =1;
		Application.LoadLevel(0);
	}
	public void EnableGamePlayUI()
	{
		GameplayUI.SetActive(true);
		GM.Map.SetActive(true);
	}
	public void DisableGamePlayUI()
	{
		GameplayUI.SetActive(false);
		GM.Map.SetActive(false);
	}
	public void ShowLevelSuccess()
	{
		GameplayUI.SetActive(false);
		GameObject.Find ("UIController").GetComponent<UIController> ().isBrake (true);
		LevelSuccessPanel.GetComponent<TweenPosition>().PlayForward();
		GameObject.Find ("callOtherAds").SendMessage ("successCall");

	}
	public void ShowLevelFail()
	{
		GameplayUI.SetActive(false);
		GameObject.Find ("UIController").GetComponent<UIController> ().isBrake (true);
		// Shows the reason set by other scripts, such as "Time Over" or "Truck Crashed".
		gameoverText.text =GM.gameoverTextGM;
		LevelFailPanel.GetComponent<TweenPosition>().PlayForward();
		GameObject.Find ("callOtherAds").SendMessage ("failCall");
	}
	IEnumerator ShowADSuccess()
	{
		yield return new WaitForSeconds(2);
		
		
	}
	IEnumerator ShowADFail()
	{
		yield return new WaitForSeconds(2);
		
		
	}
	 public void StartBtnPressed()
	{
		
		GM.StartGamePressed ();
		engineBtn.SetActive (true);
	}
	public void EngineStart(GameObject sender)
	{
		print ("ENGINNEEEEE");
		GM.EngineStarted ();
		// Stops the button's scale tween and resets its size. After 2 seconds, DisableEngineBtn
		// hides it and slides the top and bottom bars in.
		sender.GetComponent<TweenScale>().enabled = false;
		sender.transform.localScale = new Vector3(1,1,1);
		StartCoroutine("DisableEngineBtn");
	}
	IEnumerator DisableEngineBtn(){
		yield return new WaitForSeconds (2);
		engineBtn.SetActive (false);
		topBar.GetComponent<TweenPosition> ().PlayForward();
		bottomBar.GetComponent<TweenPosition> ().PlayForward();
	}
	bool wasConActive;
	public void LightsToggle(GameObject sender)
	{	
		GM.lightActions ();
		// The texture is chosen from the state before the flip, so the first press shows lightOff
		// and then sets isLightOn to true.
		if (isLightOn) {
			sender.GetComponent<RawImage> ().texture = lightOn;
				} else {
			sender.GetComponent<RawImage> ().texture = lightOff;
				}

		isLightOn =!isLightOn;
	}
	public void hornSoundPlay(){
		// The horn restarts only when it is silent, so holding the button does not retrigger it
		// every press.
		if (hornSound.isPlaying == false) {
			hornSound.Play ();
		}
		}
	public void hornSoundStop(){
		hornSound.Stop ();
	}
}
