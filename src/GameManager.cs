/*
 * Sets up the chosen level, vehicle, character and animal when the scene loads, using the saved
 * "SelectedTruck", "CurrentLevel" and "CharacterNum" preferences, then tracks the run until it
 * succeeds or fails. Awake scans the level's direct children to find the start and end points, the
 * countdown length and the "Stop" objects, which fill objectsList and StopsCount. EngineStarted
 * starts the timer and, two seconds later, switches gameState to InGame and shows the gameplay UI.
 * Each StopDone call removes the nearest stop, and once none remain the EndPoint is shown.
 * TruckReached opens the door and releases the animal, HorseReached starts the orbiting ending
 * camera, and three seconds after that CheckLevelEnd grants success if no stops remain. Damage
 * taken through ShowTrafficText, or the checks in LiftObjectScript, lead to LevelFailed instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// gameState starts as None, the first member, until StartGame, StartGamePressed or
    /// StartActions sets InGame; LiftObjectScript only reports failure or the end while the state
    /// is InGame.
    /// </summary>
    public enum GameState
    {
        None,
        InGame,
        LevelSuccess,
        LevelFail,
    }
    public string[] pauseBriefings;
    public GameObject CurrentCharacter;
    /// <summary>
    /// Awake adds one for each child named "Stop" on top of any Inspector value, StopDone subtracts
    /// one per stop, and CheckLevelEnd succeeds only at zero or below.
    /// </summary>
    public int StopsCount;
    public GameObject[] ForkLifters;
    [HideInInspector]
    public GameObject Bus;
    public GameObject[] Levels;
    public GameObject StartPoint;
    public GameObject EndPoint;
    public int CurrentLevelNum;
    public int CurrentForkLifterNum;
    private GameObject CurrentLevelObject;
    public bool isLifterFull;
    public bool PickupLevel;
    /// <summary>
    /// Holds the stops still to be visited, and index points into this list.
    /// </summary>
    private List<GameObject> objectsList;
    bool pointToCar;
    bool noFind = false;
    public Text CarCountText;

    public GameObject briefingPanel;
    public Texture[] BriefingPopups;
    public GameObject CameraMain;
    bool MoveToEnd;
    public GameObject TrafficText;
    UIController UI_Controller;
    public GameObject SideCam;
    public GameObject parkingImage;
    public GameObject CamPos;
    public GameObject currentCamTarget;
    public Animation BusDoor;
    public AudioSource EngineSound;
    public GameObject AnimalCam;
    public string gameoverTextGM;
    public GameState gameState;
    public Light Directional;
    public GameObject busLights;
    public Slider damageSlider;
    public GameObject Map;
    public AudioSource dooropen, doorclose;

    GameObject BGSound;
    public Material skybox1, skybox2;

    public GameObject ItsManager, ItsSpawner,WarningText;

    private void Awake()
    {
        // Time.timeScale carries over between scenes, so it is reset here in case an earlier scene
        // left the game paused.
        Time.timeScale = 1f;
        // "SelectedTruck" is 1-based and defaults to 1, so a saved value of 2 activates
        // truckColor[1].
        truckNo = PlayerPrefs.GetInt("SelectedTruck", 1);
        truckColor[truckNo - 1].SetActive(true);
        BGSound = GameObject.Find("BGsound");
        // The background sound object may not exist in this scene, so it is only set up when
        // found.
        if (BGSound)
        {
            BGSound.GetComponent<AudioSource>().volume = 0.1f;
            BGSound.GetComponent<AudioSource>().Play();
            BGSound.transform.position = CameraMain.transform.position;
        }
        UI_Controller = GameObject.Find("UIController").GetComponent<UIController>();
        // "CurrentLevel" is 1-based: level 3 activates Levels[2], and later the Animals child at
        // index 2.
        CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevel", 1);
        CurrentForkLifterNum = 1;
        objectsList = new List<GameObject>();
        Bus = ForkLifters[CurrentForkLifterNum - 1];
        CurrentLevelObject = Levels[CurrentLevelNum - 1];
        QualitySettings.pixelLightCount = 0;


        Bus.SetActive(true);
        CurrentLevelObject.SetActive(true);
        #region setup level
        // Only direct children of the level object are checked.
        foreach (Transform obj in CurrentLevelObject.transform)
        {
            if (obj.gameObject.name == "START")
            {
                StartPoint = obj.gameObject;
            }
            if (obj.gameObject.name == "EndPoint")
            {
                EndPoint = obj.gameObject;
                EndPoint.SetActive(false);
            }

            if (obj.gameObject.tag == "time")
            {
                // The countdown length is read from the name of the object tagged "time", so a
                // child named "120" gives 120 seconds, and a name that is not a number makes
                // int.Parse throw a FormatException.
                GetComponent<TimerScript>().countDownSeconds = int.Parse(obj.gameObject.name);
            }
            if (obj.gameObject.name == "PickupLevel")
            {
                PickupLevel = true;
            }
            else
            {
                PickupLevel = false;
            }
            print("PICK UP LEVEL: " + PickupLevel);
            if (obj.gameObject.name == "Stop")
            {
                StopsCount++;
                objectsList.Add(obj.gameObject);
            }
        }
        #endregion

        PickupLevel = true;
        // This runs after the scan so that objectsList is already filled when the first nearest
        // stop is stored in index.
        GetClosestStop();
        print("Lift Object Count: " + StopsCount);
        Bus.transform.position = StartPoint.transform.position;
        Bus.transform.rotation = StartPoint.transform.rotation;
        // Children 3, 5 and 6 are chosen by their fixed position in the vehicle's hierarchy, so
        // reordering the prefab's children changes which objects are used here.
        CamPos = Bus.transform.GetChild(3).gameObject;
        // If the saved value is anything other than 1, 2 or 3, BusDoor keeps its Inspector value.
        if (PlayerPrefs.GetInt("SelectedTruck", 1) == 1)
        {
            BusDoor = Bus.transform.GetChild(4).GetComponent<Animation>();
            print("truck");
        }
        else if (PlayerPrefs.GetInt("SelectedTruck", 1) == 2)
        {
            BusDoor = Bus.transform.Find("truck1").GetComponent<Animation>();
            print("truck1");
        }
        else if (PlayerPrefs.GetInt("SelectedTruck", 1) == 3)
        {
            BusDoor = Bus.transform.Find("truck2").GetComponent<Animation>();
            print("truck2");
        }

        currentCamTarget = Bus.transform.GetChild(5).gameObject;
        busLights = Bus.transform.GetChild(6).gameObject;
        Bus.transform.Find("Animals").GetChild(CurrentLevelNum - 1).gameObject.SetActive(true);
        // If "CharacterNum" is anything other than 1 or 2, CurrentCharacter keeps its Inspector
        // value before it is activated.
        if (PlayerPrefs.GetInt("CharacterNum", 1) == 1)
        {
            CurrentCharacter = Bus.transform.Find("man").gameObject;
        }
        else if (PlayerPrefs.GetInt("CharacterNum", 1) == 2)
        {
            CurrentCharacter = Bus.transform.Find("woman").gameObject;
        }
        CurrentCharacter.SetActive(true);
    }

    /// <summary>
    /// Waits one second and then removes the TweenVolume component from BGSound, so BGSound must
    /// have been found in Awake.
    /// </summary>
    IEnumerator RemoveTweenVol()
    {
        yield return new WaitForSeconds(1f);
        Destroy(BGSound.GetComponent<TweenVolume>());
    }

    float currentMin = 1000;
    int index;
    /// <summary>
    /// Does a linear search for the stop nearest the vehicle: with distances 12, 5 and 8 it leaves
    /// index at 1 and currentMin at 5. If the list is empty, or every stop is 1000 units or more
    /// away, index keeps its previous value.
    /// </summary>
    void GetClosestStop()
    {
        currentMin = 1000;
        for (int i = 0; i < objectsList.Count; i++)
        {
            float Dist = Vector3.Distance(Bus.transform.position, objectsList[i].transform.position);
            if (Dist < currentMin)
            {
                currentMin = Dist;
                index = i;
            }
        }
    }

    /// <summary>
    /// Sets InGame after a three-second delay, for callers that start it as a coroutine.
    /// </summary>
    public IEnumerator StartGame()
    {
        yield return new WaitForSeconds(3);
        gameState = GameState.InGame;
    }

    public void StartGamePressed()
    {
        gameState = GameState.InGame;
    }
    public void EngineStarted()
    {
        EngineSound.Play();
        GetComponent<TimerScript>().enabled = true;
        // The coroutine is started by its name, so StopCoroutine("StartActions") can cancel it.
        StartCoroutine("StartActions");

    }
    IEnumerator StartActions()
    {
        yield return new WaitForSeconds(2);
        gameState = GameState.InGame;
        // From here the camera follows the vehicle itself instead of the child chosen in Awake.
        currentCamTarget = Bus;
        foreach (Transform obj in Bus.transform)
        {
            if (obj.name == "engineidle")
            {
                obj.gameObject.SetActive(true);
            }
        }
        GameObject.Find("UIManager").GetComponent<UIManager>().EnableGamePlayUI();
    }

    public void lightActions()
    {
        // Toggles the sun between 0.5 and 0; any starting intensity other than 0.5, such as 1,
        // goes to 0.5 first.
        Directional.intensity = Directional.intensity == 0.5f ? 0f : 0.5f;
        busLights.SetActive(!busLights.activeSelf);
    }
    void Start()
    {

    }
    /// <summary>
    /// Called by Invoke from HorseReached and by LiftObjectScript, and it does nothing while stops
    /// remain.
    /// </summary>
    public void CheckLevelEnd()
    {
        print("==========CHECK LEVEL END==============");
        if (StopsCount <= 0)
        {
            UI_Controller.isBrake(true);
            LevelSuccess();
        }
    }

    /// <summary>
    /// Removes the stop at index, which is the nearest one from the last search, and searches again
    /// from the vehicle's current position. Example: with StopsCount at 2 it drops to 1 and a new
    /// nearest stop is found, and at 1 it drops to 0 and the EndPoint appears instead.
    /// </summary>
    public void StopDone()
    {
        StopsCount -= 1;
        if (StopsCount > 0)
        {
            objectsList.RemoveAt(index);
            currentMin = 1000;
            GetClosestStop();
        }
        else
        {
            EndPoint.SetActive(true);
        }
    }
    public void LevelSuccess()
    {
        print("=============LEVEL SUCCESS=============");
        gameState = GameState.LevelSuccess;
        // GetInt without a default returns 0, so the first win on level 1 saves 2, and the saved
        // value is never lowered.
        if (CurrentLevelNum + 1 > PlayerPrefs.GetInt("UnlockedLevel"))
        {
            PlayerPrefs.SetInt("UnlockedLevel", CurrentLevelNum + 1);
        }
        // Every success adds 2000 coins to the saved total.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 2000);
        foreach (Transform obj in Bus.transform)
        {
            if (obj.name == "reversebeep")
            {
            }
        }
        GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
    }
    public void LevelFailed()
    {
        print("=============LEVEL FAILED=============");
        gameState = GameState.LevelFail;
        Map.SetActive(false);
        foreach (Transform obj in Bus.transform)
        {
            if (obj.name == "reversebeep")
            {
            }
        }

        GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelFail();
    }

    /// <summary>
    /// Subtracts damage from the health slider and fails the level once it reaches zero. The Slider
    /// clamps to its minimum, so a value of 0.3 hit by 0.5 becomes the minimum, which here is 0,
    /// and triggers failure.
    /// </summary>
    public void ShowTrafficText(float damage)
    {
        damageSlider.value = damageSlider.value - damage;
        print("DAMAGE HIT");
        if (damageSlider.value <= 0)
        {
            gameoverTextGM = "Truck Crashed";
            LevelFailed();
        }
    }

    /// <summary>
    /// Used by ShowWarningText to hide the given object two seconds after it is shown.
    /// </summary>
    IEnumerator HideTrafficText(GameObject Obj)
    {
        yield return new WaitForSeconds(2f);
        Obj.SetActive(false);
    }

    bool CanRotateEnd;
    void Update()
    {
        // Set by HorseReached. The camera orbits the animal by 1 degree per frame, so the orbit
        // speed depends on the frame rate.
        if (CanRotateEnd)
        {
            endingCam.transform.RotateAround(CurrentAnimal.transform.position, CurrentAnimal.transform.up, 1f);
        }
    }

    public void ChangeCamTarget()
    {
        // Any target other than CamPos, such as the child chosen in Awake, switches to CamPos.
        currentCamTarget = currentCamTarget == CamPos ? Bus : CamPos;
    }

    public void ShowWarningText()
    {
        WarningText.SetActive(true);
        StartCoroutine(HideTrafficText(WarningText));
    }

    public GameObject controller;
    public GameObject endingCam;
    public GameObject CurrentAnimal;
    public GameObject[] truckColor;
    int truckNo;
    /// <summary>
    /// Stops the timer, freezes the vehicle's physics by making its Rigidbody kinematic, and
    /// replaces the riding animal with its moving copy for this level.
    /// </summary>
    public void TruckReached()
    {
        CameraMain.GetComponent<Camera>().farClipPlane = 100;
        AnimalCam.SetActive(true);
        if (PlayerPrefs.GetInt("SelectedTruck", 1) == 1)
        {
            // With a negative speed and the time set to the clip's length, the "close" clip plays
            // backwards at half speed from its last frame, which opens the door.
            Bus.transform.Find("truck").GetComponent<Animation>()["close"].speed = -0.5f;
            Bus.transform.Find("truck").GetComponent<Animation>()["close"].time = Bus.transform.Find("truck").GetComponent<Animation>()["close"].length;
            Bus.transform.Find("truck").GetComponent<Animation>().Play();
        }
        else if (PlayerPrefs.GetInt("SelectedTruck", 1) == 2)
        {
            Bus.transform.Find("truck1").GetComponent<Animation>()["close"].speed = -0.5f;
            Bus.transform.Find("truck1").GetComponent<Animation>()["close"].time = Bus.transform.Find("truck1").GetComponent<Animation>()["close"].length;
            Bus.transform.Find("truck1").GetComponent<Animation>().Play();
        }
        else if (PlayerPrefs.GetInt("SelectedTruck", 1) == 3)
        {
            Bus.transform.Find("truck2").GetComponent<Animation>()["close"].speed = -0.5f;
            Bus.transform.Find("truck2").GetComponent<Animation>()["close"].time = Bus.transform.Find("truck2").GetComponent<Animation>()["close"].length;
            Bus.transform.Find("truck2").GetComponent<Animation>().Play();
        }

        GetComponent<TimerScript>().enabled = false;
        CurrentLevelObject.transform.Find("AnimalEnd").gameObject.SetActive(true);
        controller.SetActive(true);
        Bus.GetComponent<Rigidbody>().isKinematic = true;
        Bus.transform.Find("Animals").GetChild(CurrentLevelNum - 1).gameObject.SetActive(false);
        Bus.transform.Find("AnimalsMove").GetChild(CurrentLevelNum - 1).gameObject.SetActive(true);
        CurrentAnimal = Bus.transform.Find("AnimalsMove").GetChild(CurrentLevelNum - 1).gameObject;
        // The animal is detached from the vehicle so it moves in world space on its own.
        CurrentAnimal.transform.parent = null;
    }
    public void HorseReached()
    {
        GameObject.Find("Sounds").transform.Find("Levelcompletesound").GetComponent<AudioSource>().Play();
        endingCam.transform.position = AnimalCam.transform.position;
        endingCam.transform.rotation = AnimalCam.transform.rotation;
        AnimalCam.SetActive(false);
        endingCam.SetActive(true);
        // Animal movement is stopped through the CanMoveAnimal component, which is looked up by
        // object name.
        GameObject.Find("CanMove").GetComponent<CanMoveAnimal>().canMove = false;
        CurrentAnimal.GetComponent<Animation>().CrossFade("Idle");
        CanRotateEnd = true;
        controller.SetActive(false);
        // Three seconds later CheckLevelEnd runs and grants success only if no stops remain.
        Invoke("CheckLevelEnd", 3f);
    }
}
