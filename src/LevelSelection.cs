/*
 * Runs the level selection menu. On start it keeps the background music playing and makes the
 * buttons for each unlocked level clickable. Choosing a level saves it as "CurrentLevel", which
 * GameManager reads, shows the loading image and loads scene 1 four seconds later. RewardComplete
 * and UnlockedAllLevels raise the saved "UnlockedLevel" and refresh the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.Analytics;

public class LevelSelection : MonoBehaviour
{
    public GameObject LevelBtnParent;
    public GameObject[] LevelButtons;
    int UnlockedLevel;
    AudioSource btnTap;
    public GameObject loadingimage, MainCamera;

    GameObject BGSound;

    public GameObject MM, LS;
    void Start()
    {
        BGSound = GameObject.Find("BGsound");
        if (BGSound)
        {
            if (!BGSound.GetComponent<AudioSource>().isPlaying)
            {
                BGSound.GetComponent<AudioSource>().volume = 0.1f;
                BGSound.GetComponent<AudioSource>().Play();
            }
            BGSound.transform.position = MainCamera.transform.position;
        }
        btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();
        UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel", 1);
        // With UnlockedLevel at 3, buttons 0 to 2 become clickable and their first child is
        // hidden; the Length check keeps a saved value above the button count in range.
        for (int i = 0; i < UnlockedLevel && i < LevelButtons.Length; i++)
        {
            LevelButtons[i].GetComponent<Button>().interactable = true;
            LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void LevelSelectBtnPressed(int levelno)
    {
        // "Sound" defaults to 0, so the tap sound plays only when the setting has been saved as 1.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        // GameManager indexes Levels with CurrentLevel minus 1, so the buttons must pass 1-based
        // level numbers.
        PlayerPrefs.SetInt("CurrentLevel", levelno);
        loadingimage.SetActive(true);
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(4);
        Application.LoadLevel(1);
    }

    public void BackBtnPressed()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        MM.SetActive(true);
        LS.SetActive(false);
    }

    public void RewardComplete()
    {
        // Runs only when fewer levels than buttons are unlocked, so after the increment the count
        // is at most LevelButtons.Length and the loop stays in range; it also logs a Firebase
        // Analytics event.
        if (UnlockedLevel < LevelButtons.Length)
        {
            Debug.Log("RewardComplete" + PlayerPrefs.GetInt("UnlockedLevel", 1));
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel", 1) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("UnlockedLevel", 1));
            UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel", 1);
            Debug.Log(UnlockedLevel);
            for (int i = 0; i < UnlockedLevel; i++)
            {
                LevelButtons[i].GetComponent<Button>().interactable = true;
                LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            FirebaseAnalytics.LogEvent("ShowReward", "RewardGive", "RewardComplete");
        }
    }

    public void UnlockedAllLevels()
    {
        PlayerPrefs.SetInt("UnlockedLevel", LevelButtons.Length);
        UnlockedLevel = LevelButtons.Length;
        for (int i = 0; i < UnlockedLevel; i++)
        {
            LevelButtons[i].GetComponent<Button>().interactable = true;
            LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

}
