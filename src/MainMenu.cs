/*
 * Runs the main menu. Start loops a splash animation flag, applies the saved "Sound" setting to
 * the shared BGsound object and the sound button icon, and counts starts to open a rating popup on
 * the third. Play shows a loading panel, notifies callOtherAds and reveals the level select panel
 * LS after ten seconds; Rate and More Games open store pages. Each of these three buttons logs a
 * Firebase Analytics "MainMenuDesignEvents" event whose parameter name carries the scene's build
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;


public class MainMenu : MonoBehaviour
{

	public  Animator manAnim;
	public GameObject SoundBtn;
	public Texture[] SoundText;
	AudioSource btnTap;
	public GameObject Indicators;
	/// <summary>
	/// Number of the last spawned walker; MakeMan1 uses it to lower the chance of the same model
	/// twice in a row.
	/// </summary>
	int lastManNum;
	GameObject MAN;
	public GameObject ManStartPos;
	public GameObject feedbackPopup;
	bool feedbackShow;
	public GameObject Buttons,Loading;
    public GameObject LS;
    public GameObject [] Levels;


	void Start()
	{
        manAnim.SetBool("splash",true);
        StartCoroutine(ChangeStartAnim());

        btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();

		// Writes the default of 1 back when the key is missing, so later reads of "Sound" with no
		// default see 1 rather than 0.
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			PlayerPrefs.SetInt("Sound", 1);
		}

		// Counts every menu start. The popup opens only when the count is exactly 3, and
		// NotNowPressed resets the count to 0 so the popup can return three starts later.
		PlayerPrefs.SetInt("FeedbackCount", PlayerPrefs.GetInt("FeedbackCount") + 1);
		if (PlayerPrefs.GetInt("FeedbackCount") == 3)
		{
			feedbackShow = true;
			Buttons.SetActive(false);
			feedbackPopup.GetComponent<TweenScale>().PlayForward();
		}

        if (GameObject.Find("BGsound"))
        {
            GameObject.Find("BGsound").transform.position = GameObject.Find("Main Camera").transform.position;
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
		{
			if (GameObject.Find("BGsound"))
			{
				if (!GameObject.Find("BGsound").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("BGsound").GetComponent<AudioSource>().Play();
				}
				else
				{
					// When music is already playing, a TweenVolume added here fades it from 0.2 to
					// full volume over 1.5 s; RemoveTweenVol removes the component a second later.
					GameObject.Find("BGsound").AddComponent<TweenVolume>();
					GameObject.Find("BGsound").GetComponent<TweenVolume>().from = 0.2f;
					GameObject.Find("BGsound").GetComponent<TweenVolume>().to = 1.0f;
					GameObject.Find("BGsound").GetComponent<TweenVolume>().duration = 1.5f;
					GameObject.Find("BGsound").GetComponent<TweenVolume>().PlayForward();
					StartCoroutine("RemoveTweenVol");
				}
				// SoundText[1] is the icon for sound on and SoundText[0] the one for sound off.
				SoundBtn.GetComponent<RawImage>().texture = SoundText[1];
			}
		}
		else
		{
			SoundBtn.GetComponent<RawImage>().texture = SoundText[0];
			if (GameObject.Find("BGsound"))
			{
				GameObject.Find("BGsound").GetComponent<AudioSource>().Stop();
			}
		}
	}
    /// <summary>
    /// Flips the splash flag every three seconds and restarts itself, so it keeps running until
    /// stopped.
    /// </summary>
    IEnumerator ChangeStartAnim()
    {
        yield return new WaitForSeconds(3f);
        manAnim.SetBool("splash", !manAnim.GetBool("splash"));
        StartCoroutine(ChangeStartAnim());
    }

    void MakeMan1()
	{
		// Random.Range with int bounds excludes the top value, giving 1 to 3. A repeat of the last
		// number is re-rolled once, so repeats are rarer but still possible.
		int manNo = Random.Range(1, 4);
		if (lastManNum == manNo)
		{
			manNo = Random.Range(1, 4);
		}
		lastManNum = manNo;

		GameObject man = Instantiate(Resources.Load("Man" + manNo)) as GameObject;
		Destroy(man.GetComponent<ManCollision>());

		MAN = man;
		man.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		man.transform.position = ManStartPos.transform.position;
		man.transform.rotation = ManStartPos.transform.rotation;

		if (man.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.FreezeRotation)
		{
			man.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}
		
		man.GetComponent<Animator>().SetFloat("Speed", 1f);
		// The walker is destroyed after seven seconds, and the next one is spawned at that same
		// moment, so one walker is on screen at a time.
		Destroy(man, 7f);
		Invoke("MakeMan1", 7f);
	}

	IEnumerator ToggleIndicators()
	{
		yield return new WaitForSeconds(0.5f);
		Indicators.SetActive(!Indicators.activeSelf);
		StartCoroutine("ToggleIndicators");
	}

	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1f);
		Destroy(GameObject.Find("BGsound").GetComponent<TweenVolume>());
	}

	public void PlayBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }

        if (GameObject.Find ("BGsound")) {
				// Once detached, BGsound is no longer moved or destroyed together with its former
				// parent.
				GameObject.Find ("BGsound").transform.parent = null;
			}

		Loading.SetActive(true);
		GameObject.Find("callOtherAds").SendMessage("PlayCall");
        StartCoroutine(wait());
		
		FirebaseAnalytics.LogEvent(
			"MainMenuDesignEvents",
			"Level" + SceneManager.GetActiveScene().buildIndex.ToString(),
			": PlayClicked"
		);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(10f);
        LS.SetActive(true);
        Buttons.SetActive(false);
		Loading.SetActive(false);
    }
	public void RateBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }

        if (feedbackShow)
		{
			feedbackShow = false;
            Buttons.SetActive(true);
			feedbackPopup.GetComponent<TweenScale>().PlayReverse();
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroaddrive.transporttruck");

		FirebaseAnalytics.LogEvent(
			"MainMenuDesignEvents",
			"Level" + SceneManager.GetActiveScene().buildIndex.ToString(),
			": RateUsClicked"
		);
	}

	public void NotNowPressed()
	{
		feedbackShow = false;
        Buttons.SetActive(true);
		feedbackPopup.GetComponent<TweenScale>().PlayReverse();
		PlayerPrefs.SetInt("FeedbackCount", 0);
	}


	public void MoreGameBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }


        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

		FirebaseAnalytics.LogEvent(
			"MainMenuDesignEvents",
			"Level" + SceneManager.GetActiveScene().buildIndex.ToString(),
			": MoreAppsClicked"
		);
	}

	/// <summary>
	/// The tap sound plays before the toggle, so it is heard when turning sound off but not when
	/// turning it on.
	/// </summary>
	public void SoundBtnPressed()
	{
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }

        if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
			SoundBtn.GetComponent<RawImage>().texture = SoundText[0];
			if (GameObject.Find("BGsound"))
			{
				GameObject.Find("BGsound").GetComponent<AudioSource>().Stop();
			}
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
			SoundBtn.GetComponent<RawImage>().texture = SoundText[1];
			if (GameObject.Find("BGsound"))
			{
				GameObject.Find("BGsound").GetComponent<AudioSource>().Play();
			}
		}
	}


    /// <summary>
    /// Sets "UnlockedLevel" to 10, makes the first ten level buttons clickable and hides each one's
    /// first child; Levels needs at least ten entries.
    /// </summary>
    public void UnlockedAllLevels()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 10);
        for (int i=0; i< 10; i++ )
        {
            Levels[i].GetComponent<Button>().interactable = true;
            Levels[i].transform.GetChild(0).gameObject.SetActive(false);


        }
    }


    void callAds()
    {
    }

}
