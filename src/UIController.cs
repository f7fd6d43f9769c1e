/*
 * Holds the driving input values that UI buttons write: steering, gear, braking and camera
 * position. StopCollision and UIManager also write braking and camera state here. ResetVehicle
 * rights a tipped bus by keeping only its heading, lifting it and zeroing its motion.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public GameManager GM;
	public float isAccelerate;
	public bool isBraking;
	public int CamPos=0;
	public GameObject UI_LevelObjective;
	public GameObject UI_MilkSlider;
	public GameObject UI_GearHandle;
	public float SteerValue;

	public GameObject HUDImage;
	public float gearNo = 0;
	public bool isReverse =false;
	public GameObject bus;

	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		isAccelerate = 0;
		isBraking = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SteerRight()
	{
		print ("STEER RIGHT");
		// Steering is a fixed ±0.67 while a button is held, and 0 when released.
		SteerValue = 0.67f;
	}
	public void SteerLeft()
	{
		SteerValue = -0.67f;
	}
	public void SteerIdle()
	{
		print ("STEER IDLE");
		SteerValue = 0;
	}

	public void HitGasDown()
	{
		// gearNo is 1 while gas is held, -1 for reverse and 0 when released or braking.
		gearNo = 1;
		isBraking = false;
	}
	
	public void HitGasUp()
	{
		isReverse =false;
		gearNo =0;
	}

	public void Gear_Drive()
	{
		// isAccelerate is 1, 0 or -1 for drive, neutral and reverse, and the handle graphic moves
		// to the matching fixed height.
		isAccelerate =1;
		UI_GearHandle.GetComponent<RectTransform>().localPosition= new Vector3(24.8f,48.7f,0);
	}
	
	public void Gear_N()
	{
		isAccelerate = 0;
		UI_GearHandle.GetComponent<RectTransform>().localPosition= new Vector3(24.8f,-7.5f,0);
	}
	
	public void Gear_Reverse()
	{
		isAccelerate =-1;
		UI_GearHandle.GetComponent<RectTransform>().localPosition= new Vector3(24.8f,-64.3f,0);
	}
	public void ReverseBtnPressed()
	{		
		isReverse = true;
		isBraking = false;
		gearNo = -1;
	}
	public void ReverseCam()
	{
		// Swaps the camera target between the bus and its child at index 7.
		GM.currentCamTarget = (GM.currentCamTarget == GM.Bus)? GM.Bus.transform.GetChild(7).gameObject: GM.Bus;

	}

	public void isBrake(bool brake)
	{	
		isBraking = brake;
		gearNo = 0;
	}

	public void ChangeCamera()
	{
		// CamPos alternates between 0 and 1, and the HUD image is toggled with it.
		CamPos = (CamPos == 0)? 1:0;
		if(HUDImage.activeSelf)
		HUDImage.SetActive(false);
		else
		HUDImage.SetActive(true);
	}

	public void ResetVehicle(){
		Rigidbody body = bus.GetComponent<Rigidbody>();
		
		Vector3 euler = bus.transform.localEulerAngles;
		// Only the yaw is kept, so pitch and roll are cleared and the bus stands upright facing
		// the same way.
		body.MoveRotation(Quaternion.Euler(0, euler.y, 0));
		
		// The bus is lifted 1.6 units and shifted 1.6 units along world x, and then all linear and
		// angular velocity is zeroed.
		body.MovePosition(body.position + (Vector3.up * 1.6f) + (Vector3.right * 1.6f));
		
		
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
		}
}
