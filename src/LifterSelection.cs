/*
 * Drives a two-lifter selection screen. The arrow buttons slide lifterPanel with a TweenPosition,
 * step currentLifterNum between 1 and 2, and tell the truckSelection component which way to move.
 * After a short delay, checkLock shows or hides the lock and select button from the PlayerPrefs
 * keys "Lifter<n>Unlock" and "CharacterNum". A lifter is unlocked with 1000 coins or an in-app
 * purchase, and choosing one writes its number to "CharacterNum". canPress is cleared on each
 * arrow press and set again by RemoveTween when the tween ends, so presses cannot outrun the panel
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GSSAndroidInApp;

public class LifterSelection : MonoBehaviour, IinAppPurchaseEvents
{
	public string UnlockAllId;
	public GameObject[] Characters;
	public GameObject[] locks;
	public GameObject lifterPanel;
	public GameObject rightBtn;
	public GameObject leftBtn;
	public GameObject NotEnoughCoins;
	public GameObject selectButton;
	AudioSource btnTap;
    public GameObject lockImage;
    public GameObject unlockAll;
    public GameObject loadingimage;
    public GameObject[] indicators;
    public AudioSource SelectionSoundObj;
    public AudioClip[] SelectionSounds;
    public Text coinsTxt;
    public GameObject truckSelection;

    /// <summary>
    /// One-based number of the lifter on screen. The arrow buttons hide themselves at 1 and 2,
    /// which keeps it in that range, and arrays are indexed with it minus one.
    /// </summary>
    int currentLifterNum =1;
    bool canPress = true;


	void Start()
	{
		btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();
		// Lifter 1 is marked unlocked on every start, so the first lifter never reads as locked.
		PlayerPrefs.SetInt("Lifter1Unlock", 1);
        coinsTxt.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        if (GameObject.Find("BGsound"))
        {
            if (!GameObject.Find("BGsound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("BGsound").GetComponent<AudioSource>().volume = 0.1f;
                GameObject.Find("BGsound").GetComponent<AudioSource>().Play();
            }
            GameObject.Find("BGsound").transform.position = GameObject.Find("Main Camera").transform.position;
        }

        // Lifter 1 is shown first, so the select button is hidden when it is already the stored
        // choice.
        if (PlayerPrefs.GetInt("CharacterNum", 1) == currentLifterNum)
		{
			selectButton.SetActive(false);
		}
    }
	/// <summary>
	/// Flips every indicator's active state every half second and restarts itself, so once started
	/// it loops until the coroutine is stopped.
	/// </summary>
	IEnumerator Blink()
	{
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject gam in indicators)
        {
            gam.SetActive(!gam.activeSelf);
        }
        StartCoroutine("Blink");
	}

	public void RightBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }

        if (canPress)
        {
            canPress = false;
            leftBtn.SetActive(true);
            truckSelection.GetComponent<truckSelection>().camForward = true;
            // RemoveTween is hooked to the tween's finish, so canPress turns back on only after
            // the panel has arrived.
            lifterPanel.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "RemoveTween"));
            lifterPanel.GetComponent<TweenPosition>().PlayForward();

            currentLifterNum++;

            // The key is built from the new number: moving right from 1 reads "Lifter2Unlock". A
            // missing key counts as 0, meaning locked.
            if (PlayerPrefs.GetInt("Lifter"+ currentLifterNum +"Unlock", 0) == 0)
            {
                StartCoroutine(checkLock(true, currentLifterNum));
            }
            else
            {
                StartCoroutine(checkLock(false, currentLifterNum));
            }
            if (currentLifterNum == 2)
            {
                rightBtn.SetActive(false);
            }
        }
	}

	public void LeftButtonPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        if (canPress)
        {
            canPress = false;
            rightBtn.SetActive(true);
            truckSelection.GetComponent<truckSelection>().camForward = false;
            lifterPanel.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "RemoveTween"));
            lifterPanel.GetComponent<TweenPosition>().PlayReverse();

            currentLifterNum--;

            if (PlayerPrefs.GetInt("Lifter" + currentLifterNum + "Unlock", 0) == 0)
            {
                StartCoroutine(checkLock(true, currentLifterNum));
            }
            else
            {
                StartCoroutine(checkLock(false, currentLifterNum));
            }
            if (currentLifterNum == 1)
            {
                leftBtn.SetActive(false);
            }
        }
	}

   /// <summary>
   /// Waits 0.1 s, then updates the overlay for lifterNum. For a locked lifter, only lifter 2
   /// changes anything: locks[1] is shown and selecting is blocked. For an unlocked lifter,
   /// locks[1] is hidden and the select button is offered unless the lifter on screen is already
   /// the stored "CharacterNum".
   /// </summary>
   IEnumerator checkLock(bool locked , int lifterNum)
    {
        yield return new WaitForSeconds(0.1f);
        if(locked)
        {
            if(lifterNum==2)
            {
                print("checktrue");
                locks[lifterNum - 1].SetActive(true);
                selectButton.SetActive(false);
            }
        }
        else
        {
            if(lifterNum ==1)
            {
             locks[1].SetActive(false);
             if (PlayerPrefs.GetInt("CharacterNum", 1) == currentLifterNum)
                {
                    selectButton.SetActive(false);
                 } else
                 {
                    selectButton.SetActive(true);
                 }
            }
            else if (lifterNum == 2)
            {
                print("checkfalse");
                locks[lifterNum - 1].SetActive(false);

                if (PlayerPrefs.GetInt("CharacterNum", 1) == currentLifterNum)
                {
                    selectButton.SetActive(false);
                }
                else
                {
                    selectButton.SetActive(true);
                }
            }
        }
    }
	public void SelectBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        print(currentLifterNum);
        // The clip and character are picked by position, so SelectionSounds and Characters need
        // one entry per lifter, in order.
        SelectionSoundObj.clip = SelectionSounds[currentLifterNum - 1];
        SelectionSoundObj.Play();
		PlayerPrefs.SetInt("CharacterNum", currentLifterNum);
		Characters[currentLifterNum-1].GetComponent<Animator>().SetBool("isSelected", true);
		selectButton.SetActive(false);
		// ResetSelectedAnimation clears isSelected two seconds later, on whichever lifter is
		// current at that moment.
		StartCoroutine(ResetSelectedAnimation());
	}

	IEnumerator ResetSelectedAnimation()
	{
		yield return new WaitForSeconds(2);
		Characters[currentLifterNum - 1].GetComponent<Animator>().SetBool("isSelected", false);
    }



    /// <summary>
    /// Shows the loading image and sends SelectionCall to the callOtherAds object; wait then loads
    /// build index 2 after four seconds.
    /// </summary>
    public void next()
    {
        loadingimage.SetActive(true);
        GameObject.Find("callOtherAds").SendMessage("SelectionCall");
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(4f);
        Application.LoadLevel(2);

    }
   

	public void RemoveTween()
	{
		canPress = true;
	}
    public void UnlockAllBtnPressed()
    {
        AndroidInAppPurchases.PurchaseItem(UnlockAllId, this);
    }
    /// <summary>
    /// Marks lifters 1 to 3 unlocked and hides the lock image and the unlock-all button; the id
    /// passed in is not looked at.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        print("PPPPPPPS SSS S S S ");
        PlayerPrefs.SetInt("Lifter1Unlock", 1);
        PlayerPrefs.SetInt("Lifter2Unlock", 1);
        PlayerPrefs.SetInt("Lifter3Unlock", 1);
        lockImage.SetActive(false);
        unlockAll.SetActive(false);
    }

    
    public void back()
    {
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Buys lifter 2 for 1000 coins. With 1500 coins, the balance drops to 500, the label updates,
    /// "Lifter2Unlock" is set and the select button appears. Below 1000, the not-enough-coins
    /// notice shows for half a second through disable.
    /// </summary>
    public void buy2Btn()
    {
        if (PlayerPrefs.GetInt("Coins",0) >= 1000)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0)-1000);
            coinsTxt.text = PlayerPrefs.GetInt("Coins", 0).ToString();

            PlayerPrefs.SetInt("Lifter2Unlock", 1);
            locks[1].SetActive(false);
            selectButton.SetActive(true);
        }
        else
        {
            NotEnoughCoins.SetActive(true);
            StartCoroutine(disable());
        }

    }
    IEnumerator disable()
    {
        yield return new WaitForSeconds(0.5f);
        NotEnoughCoins.SetActive(false);

    }


    public void video()
    {
        GameObject.Find("callOtherAds").SendMessage("ShowVideo");
    }
}
