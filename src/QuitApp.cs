/*
 * Opens an exit popup when Escape is released twice within 0.3 seconds, pausing the game and
 * showing an interstitial unless ads were removed. One instance survives scene loads, and later
 * copies destroy themselves.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour
{
    private static QuitApp instance;
    private uint exitCount = 0;

    public GameObject ExitPopup;

    [SerializeField]
    private int AdIndex = 1;

    void Start()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }

    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            exitCount++;
            // Only the first press schedules the reset, so the second press must come within 0.3
            // seconds of it.
            if (!IsInvoking("disableDoubleClick"))
            {
                Invoke("disableDoubleClick", 0.3f);
            }

        }

        if (exitCount == 2)
        {
            ShowQuitPanel();
            CancelInvoke("disableDoubleClick");
            // Pausing with timeScale 0 lasts until ExitNo sets it back to 1.
            Time.timeScale = 0;
        }
    }

    public void ShowQuitPanel()
    {
        ExitPopup.SetActive(true);
        exitCount = 0;


        if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(7);
        }
    }
    public void ChangeToGamePlay()
    {
        Application.LoadLevel("GamePlay");

    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        Time.timeScale = 1;

        ExitPopup.SetActive(false);
    }
    void disableDoubleClick()
    {
        exitCount = 0;
    }
}
