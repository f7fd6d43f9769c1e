/*
 * Runs a stop zone that the player vehicle must stay inside for one second before it counts. While
 * the player is inside, a fill image shows progress. When the hold completes, the bus is frozen
 * and the gameplay UI and timer are switched off. Once the stop sound ends, a child "Dog" walks
 * forward for six seconds, and then the barrier tweens open and control returns. A second path,
 * PlayStudentAnimation, either animates child people or spawns a man beside the bus, moves the
 * side camera and restores it after six seconds. isDone is shared by all trigger callbacks and
 * makes the stop complete only once.
 */
using UnityEngine;
using System.Collections;


public class StopCollision : MonoBehaviour {
	public bool isDone=false;
	GameManager GM ;
	bool CanMove;
	bool MoveManOut1=false;
	bool MoveManOut2=false;
	bool isRight;
	UIManager UI_Manager;
	UIController UI_Controller;
	GameObject SideCam;
	GameObject MainCamera;
	bool CanLookat=false;
	public bool isOnRight = false;
	int LastCamPos;
	public GameObject parkingImage;
	float curr_time=0;
	Quaternion originalBusRotation;
	bool canMoveDog;
	AudioSource StopTruckSound;
	AudioSource GoSound;
	GameObject MAN;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		UI_Manager = GameObject.Find ("UIManager").GetComponent<UIManager>();
		UI_Controller = GameObject.Find ("UIController").GetComponent<UIController>();
		SideCam = GM.SideCam;
		parkingImage = GM.parkingImage;
		StopTruckSound = GameObject.Find("Sounds").transform.Find("StopTruck").GetComponent<AudioSource>();
		GoSound = GameObject.Find("Sounds").transform.Find("GoTruck").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(CanMove)
		{
			foreach(Transform child in transform){
			}
		}
			// While CanLookat is set, the side camera keeps facing MAN, the most recently spawned
			// man from MakeMan1.
			if(CanLookat)
			{	
			if(SideCam)
				SideCam.transform.LookAt(MAN.transform.position);
			
			}

		// Moves the child "Dog" along its own z axis at 0.2 units per second; over the 6 seconds
		// before StopDogMove clears canMoveDog, that is about 1.2 units.
		if (canMoveDog) {
			transform.Find("Dog").Translate(0, 0, 0.2f * Time.deltaTime);
		}
	
	}

	/// <summary>
	/// Both branches place the side camera on any child named "Campos", give it depth 1, hide the
	/// gameplay UI, brake, and start ChangeCam to hand control back later.
	/// </summary>
	void PlayStudentAnimation()
	{	
		if(GM.PickupLevel){
			Animator[] Peoples = gameObject.GetComponentsInChildren<Animator>();
			foreach(Animator anims in Peoples){
				anims.SetFloat("Speed", 0.6f);
			}
			
			CanMove=true;
						
			
			foreach(Transform child in gameObject.transform)
			{
				if(child.name =="Campos")
				{
					SideCam.transform.position =child.position;
					SideCam.transform.rotation = child.rotation;
					SideCam.GetComponent<Camera>().depth =1;
					UI_Manager.DisableGamePlayUI();
					UI_Controller.isBrake(true);
					StartCoroutine("ChangeCam");
					

				}
			}
		}
		else
		{
			if(gameObject.tag=="StopPoint"){
				print ("STOP POINTTTT");
				MakeMan1();
				// Stop points spawn a second man 1.7 seconds after the first; each spawn
				// overwrites MAN, so the camera follows the newest one.
				Invoke("MakeMan1",1.7f);
			}
			else
			{
				print ("HOME POINTTTT");
				MakeMan1();

			}
			foreach(Transform child in gameObject.transform)
			{
				if(child.name =="Campos")
				{
					SideCam.transform.position =child.position;
					SideCam.transform.rotation = child.rotation;
					SideCam.GetComponent<Camera>().depth =1;
					UI_Manager.DisableGamePlayUI();
					UI_Controller.isBrake(true);
					StartCoroutine("ChangeCam");
					
					
				}
			}

			}
		// Hides the marker, turns off its collider and renderer, and reports the stop to
		// GameManager so this zone cannot trigger again.
		transform.Find("stopicon").gameObject.SetActive(false);
		transform.Find("ground 16").gameObject.SetActive(false);
		GetComponent<BoxCollider>().enabled =false;
		gameObject.GetComponent<Renderer>().enabled = false;
		GM.StopDone();
	}
	void MakeMan1()
	{
		// The integer overload excludes the upper bound, so manNo is 1, 2 or 3 and one of the
		// prefabs "Man1" to "Man3" is loaded.
		int manNo = Random.Range(1,4);
		GameObject man = Instantiate(Resources.Load("Man"+manNo)) as GameObject;
		MAN = man;
		// isRight comes from OnTriggerStay and picks bus child 1 or bus child 2 as the spawn
		// point.
		if(isRight)
		{
		man.transform.position = GM.Bus.transform.GetChild(1).position;
		man.transform.rotation = GM.Bus.transform.GetChild(1).rotation;
		}
		else
		{
			man.transform.position = GM.Bus.transform.GetChild(2).position;
			man.transform.rotation = GM.Bus.transform.GetChild(2).rotation;
		}
		if(man.GetComponent<Rigidbody>().constraints !=RigidbodyConstraints.FreezeRotation){
			man.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}
		man.GetComponent<Animator>().SetFloat("Speed", 0.5f);	
		MoveManOut1 = true;
		// Each spawned man is removed after 4 seconds.
		Destroy(man,4);
	}

	void OnTriggerEnter(Collider ColObj)
	{
		if(ColObj.tag =="Player")
		{	
			if (isDone==false){
			// The fill is reset before showing, so a new approach starts from empty.
			parkingImage.GetComponent<UnityEngine.UI.Image> ().fillAmount = 0;
			parkingImage.SetActive(true);
		}
		}
		
	}
	void OnTriggerStay(Collider ColObj)
	{
		if(ColObj.tag =="Player")
		{
			if (isDone==false){
				print ("STOP DONE");
				// delta points from the player to the stop. Suppose the player sits behind the
				// stop along its forward axis: the angle is near 0, so isRight equals isOnRight.
				// From the other side the angle is near 180 and isRight is inverted. At exactly 90
				// degrees, isRight keeps its previous value.
				Vector3 delta = transform.position - ColObj.transform.position;
				Vector3 direction = transform.forward;
				float angle = Vector3.Angle (delta, direction);
				if(angle < 90.0f){
					if(isOnRight){
						isRight =true;
					}
					else
					{
						isRight =false;
					}
				}
				else if(angle > 90.0f){
					if(isOnRight){
						isRight =false;
					}
					else
					{
						isRight =true;
					}
				}
				// The fill grows by the frame time until it passes 1; at 60 fps that takes about
				// 61 frames. The next frame takes the completion branch once, because isDone then
				// blocks further entry.
				if (curr_time <= 1) {
					curr_time += Time.deltaTime;
					parkingImage.GetComponent<UnityEngine.UI.Image> ().fillAmount = curr_time / 1f;
				} else {
					// The player's camera position is saved before CamPos is forced to 0, so that
					// StopDogMove or ChangeCam can restore it.
					LastCamPos = UI_Controller.CamPos;
					curr_time = 1;
					parkingImage.GetComponent<UnityEngine.UI.Image> ().fillAmount = curr_time / 1f;
					parkingImage.SetActive (false);
					isDone=true;				
					print ("STOPPED "+GM.Bus.transform.position);
					originalBusRotation =GM.Bus.transform.rotation;
					StartCoroutine("BrakeBus");
					UI_Controller.CamPos =0;
					GM.ChangeCamTarget();
					UI_Manager.DisableGamePlayUI();
					GM.GetComponent<TimerScript> ().enabled = false;
					StopTruckSound.Play();
					StartCoroutine("StartDogAnimation");
				}
			}
		}
		
	}

	void OnTriggerExit(Collider ColObj)
	{
		if(ColObj.tag =="Player")
		{	if (isDone==false){
				// Leaving early discards the progress, so the full second must be held again.
				curr_time =0;
				parkingImage.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			parkingImage.SetActive(false);
		}
		}
	}
	IEnumerator StartDogAnimation(){
		// The dog starts only after the stop sound clip has played through.
		yield return new WaitForSeconds (StopTruckSound.clip.length);
		PlayDogAnimation ();
	}

	void PlayDogAnimation(){
		transform.Find ("Dog").GetComponent<Rigidbody> ().isKinematic = false;
		transform.Find ("Dog").GetComponent<Animation> ().CrossFade ("Track");
		canMoveDog = true;
		StartCoroutine ("StopDogMove");
	}

	IEnumerator StopDogMove(){
		// The countdown timer resumes here. After one more second the go sound plays, the barrier
		// child "Box002" tweens open, and the bus constraints, UI and camera position are
		// restored.
		yield return new WaitForSeconds (6f);
		GM.GetComponent<TimerScript> ().enabled = true;
		canMoveDog = false;
		transform.Find ("Dog").GetComponent<Rigidbody> ().isKinematic = true;
		transform.Find ("Dog").GetComponent<Animation> ().CrossFade ("Idled");
		GM.ChangeCamTarget();
		yield return new WaitForSeconds (1f);
		GoSound.Play();
		transform.Find ("barrier").Find ("Box002").GetComponent<TweenRotation> ().PlayForward ();
		GM.Bus.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		UI_Manager.EnableGamePlayUI();
		UI_Controller.CamPos = LastCamPos;
		transform.Find ("stopicon").gameObject.SetActive (false);
		transform.Find ("ground 16").gameObject.SetActive (false);
		GetComponent<BoxCollider> ().enabled = false;
		GM.StopDone();

	}
	
	IEnumerator StartAnimations()
	{
				yield return new WaitForSeconds(0.5f);
				GM.BusDoor["Door"].speed=1;
				GM.BusDoor.Play();
				GM.dooropen.Play();
				yield return new WaitForSeconds(2.0f);
				PlayStudentAnimation();
	}
	IEnumerator ChangeCam()
	{
		// The bus is released after 3 seconds, and the UI and the saved camera position come back
		// 3 seconds after that.
		yield return new WaitForSeconds(3f);
		GM.Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		yield return new WaitForSeconds(3f);
		UI_Manager.EnableGamePlayUI();
		
		GM.ChangeCamTarget();
		UI_Controller.CamPos = LastCamPos;
		
	}

	IEnumerator BrakeBus(){	
		yield return new WaitForSeconds(0.2f);
		print("stop truck");
		// Assigning FreezePosition replaces the whole constraint mask, so the bus stays still but
		// can rotate until the constraints are set back to None.
		GM.Bus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
	}
}
