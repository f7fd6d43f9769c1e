/*
 * Stores the saved CurrentLevel (1 when unset) on Awake; StartAnimalGame starts a coroutine that
 * waits one frame and then loads the next build index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimalGameManager : MonoBehaviour
{
    public Text Subtitles;
    public string[] Dialog1;
    public string[] Dialog2;
    public int CurrentLevelNum;

    void Awake()
    {
        CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public void StartAnimalGame()
    {
        StartCoroutine(CallDriveScene());
    }

    public IEnumerator CallDriveScene()
    {
        yield return null;
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
