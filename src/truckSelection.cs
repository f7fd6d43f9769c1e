/*
 * Runs a truck and character selection screen that browses three trucks one at a time, shows a
 * lock on unowned ones, buys trucks with saved coins and stores the chosen truck. Ownership,
 * coins, the selection and the sound setting all live in PlayerPrefs under keys such as "truck2"
 * and "SelectedTruck". The one-based truckNo is shared by the arrow handlers, selectBtn and the
 * Select button's visibility.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class truckSelection : MonoBehaviour {
    public GameObject trucks,characters,truckUI,characterUI,lifterPanel,leftBtn,rightBtn,Select;
    AudioSource btnTap;
    public Text coinsTxt;
	public GameObject[] bus;
	public GameObject[] locks;
	public GameObject notEnoughCoins;
	/// <summary>
	/// One-based index into bus and locks; left and right hide their own arrow on reaching 1 or 3,
	/// keeping the index inside the arrays.
	/// </summary>
	private int truckNo = 1;
	public bool camForward = false;
	// Use this for initialization
	void Start () {
		btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();
		coinsTxt.text = PlayerPrefs.GetInt("Coins",0).ToString();
        if (GameObject.Find("BGsound"))
        {
            if (!GameObject.Find("BGsound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("BGsound").GetComponent<AudioSource>().volume = 0.1f;
                GameObject.Find("BGsound").GetComponent<AudioSource>().Play();
            }
            GameObject.Find("BGsound").transform.position = GameObject.Find("Main Camera").transform.position;
        }
        // Marks truck 1 as owned on every start, so browsing back to it never shows its lock.
        PlayerPrefs.SetInt("truck1", 1);
		// Truck 1 is shown first, so Select is hidden when it is already the saved choice, which
		// defaults to 1.
		if (PlayerPrefs.GetInt ("SelectedTruck", 1) == truckNo) {
			Select.SetActive (false);
		}
	}
	public void trucksSelected(){
		if (camForward) {
			lifterPanel.GetComponent<TweenPosition> ().PlayReverse ();
		}
		characters.SetActive (false);
		characterUI.SetActive (false);
		trucks.SetActive (true);
		truckUI.SetActive (true);
	}
	public void charactersSelected(){
		if (camForward) {
			lifterPanel.GetComponent<TweenPosition> ().PlayForward ();
		}
		trucks.SetActive (false);
		truckUI.SetActive (false);
		characters.SetActive (true);
		characterUI.SetActive (true);
	}
	public void left () {
		if(PlayerPrefs.GetInt("Sound") == 1){
			btnTap.Play();
		}
		rightBtn.SetActive (true);
		// Hides the current truck and its lock before stepping, then shows the new truck and sets
		// its lock and Select from its saved ownership.
		bus[truckNo-1].SetActive (false);
		locks[truckNo-1].SetActive (false);
		truckNo -- ;		
		bus[truckNo-1].SetActive (true);
		if (PlayerPrefs.GetInt ("truck" + truckNo, 0) == 1) {
			locks[truckNo-1].SetActive (false);
			if (PlayerPrefs.GetInt ("SelectedTruck", 1) == truckNo) {
				Select.SetActive (false);
			} else {
				Select.SetActive (true);
			}
		} else {
			locks [truckNo-1].SetActive (true);
			Select.SetActive (false);
		}
			
		if (truckNo == 1) { 
			leftBtn.SetActive (false);
		}
	}
	public void right () {
		if(PlayerPrefs.GetInt("Sound") == 1){
			btnTap.Play();
		}
		leftBtn.SetActive (true);
		bus[truckNo-1].SetActive (false);
		locks[truckNo-1].SetActive (false);
		truckNo ++ ;
		bus[truckNo-1].SetActive (true);
		if (PlayerPrefs.GetInt ("truck" + truckNo, 0) == 1) {
		
			locks[truckNo-1].SetActive (false);
			if (PlayerPrefs.GetInt ("SelectedTruck", 1) == truckNo) {
				Select.SetActive (false);
			} else {
				Select.SetActive (true);
			}
		} else {
			locks [truckNo-1].SetActive (true);
			Select.SetActive (false);
		}
			
		if (truckNo == 3) {
			rightBtn.SetActive (false);
		}
	}

	/// <summary>
	/// Saves the shown truck as the selection; Select is hidden because this truck is now the
	/// chosen one.
	/// </summary>
	public void selectBtn(){
		PlayerPrefs.SetInt ("SelectedTruck", truckNo);
		Select.SetActive (false);
	}
	// truck two in store
	public void buy2(){
		// Costs 5000 coins, and the new balance is written to PlayerPrefs and the label; locks[1]
		// is truck 2's lock because the arrays are zero-based.
		if (PlayerPrefs.GetInt("Coins",0) >= 5000) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt("Coins",0) - 5000);
			coinsTxt.text = PlayerPrefs.GetInt("Coins",0).ToString();
			PlayerPrefs.SetInt ("truck2", 1);
			locks [1].SetActive (false);
			Select.SetActive (true);
		} else{
			notEnoughCoins.SetActive (true);
			StartCoroutine (disable ());
		}
	}
	// truck three in store
	public void buy3 () {
		if (PlayerPrefs.GetInt("Coins",0) >= 8000) {
		
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt("Coins",0) - 8000);
			coinsTxt.text = PlayerPrefs.GetInt("Coins",0).ToString();
			PlayerPrefs.SetInt ("truck3", 1);
			locks [2].SetActive (false);
			Select.SetActive (true);
		} else{
			notEnoughCoins.SetActive (true);
			StartCoroutine (disable ());
		}
	}
	/// <summary>
	/// Hides the not-enough-coins notice half a second after a failed purchase.
	/// </summary>
	IEnumerator disable(){
		yield return new WaitForSeconds (0.5f);
		notEnoughCoins.SetActive (false);
	}
}
