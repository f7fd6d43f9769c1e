/*
 * Public methods that write fixed input values into SelectedCar: each press handler sets steering,
 * throttle or brake to a nonzero value and its No counterpart resets it to 0. Braking also toggles
 * l1 and l2, and cameraChange raises a flag on truckCam's CarCamerasController.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUI : MonoBehaviour
{

    public AxisCarController SelectedCar;
	public Camera playerCam,truckCam;
	public GameObject l1, l2;
    public void SteerLeft()
    {
	 
        // Steering is -1 for left and 1 for right, and NoSteer centres it at 0.
        SelectedCar.steerInputN = -1f;
    }

    public void NoSteer()
    {
        SelectedCar.steerInputN = 0f;
    }

    public void SteerRight()
    {
	 
        SelectedCar.steerInputN = 1f;
    }

    public void Accelerate()
    {
        SelectedCar.throttleInputN = 1f;
		print ("Acc");
    }

    public void NoAccelerate()
    {
        SelectedCar.throttleInputN = 0f;


    }
    public void Brake()
    {
		print ("BAcc");
        SelectedCar.brakeInputN = 1f;
		// l1 and l2 stay active only while braking, since NoBrake deactivates them again.
		l1.SetActive (true);
		l2.SetActive (true);
    }


    public void NoBrake()
    {
		
		SelectedCar.brakeInputN = 0f;
		l1.SetActive (false);
		l2.SetActive (false);
    }
	public void cameraChange()
	{
		truckCam.GetComponent<CarCamerasController> ().cam = true;
	}
}
