/*
 * Plays the intro cutscene. The Player walks to PlayerDest; on arrival the farmer stands and both
 * turn to face each other, then the player's line plays with typed subtitles. On levels 1, 2, 5, 6
 * and 9 the farmer walks to FarmerDest with the player following, turns, speaks the second line
 * and then calls AGM.StartAnimalGame; other levels go to AGM.CallDriveScene. The flags isMoving,
 * isPlayerReached and isFarmerReached decide which step Update checks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class LevelStartAnimation : MonoBehaviour
{

    GameObject Farmer, Player, FarmerDest, PlayerDest;
    NavMeshAgent FarmerAgent, PlayerAgent;
    bool isMoving, isPlayerReached, isFarmerReached;
    AudioSource PlayerReachedSound, FarmerReachedSound;
    AnimalGameManager AGM;
    void Start()
    {
        AGM = GameObject.Find("AnimalGameManager").GetComponent<AnimalGameManager>();
        Farmer = transform.Find("Farmer").gameObject;
        Player = transform.Find("Player").gameObject;
        FarmerDest = transform.Find("FarmerDest").gameObject;
        PlayerDest = transform.Find("PlayerDest").gameObject;
        PlayerAgent = Player.GetComponent<NavMeshAgent>();
        FarmerAgent = Farmer.GetComponent<NavMeshAgent>();
        PlayerReachedSound = transform.Find("PlayerReachedDialogue").GetComponent<AudioSource>();
        FarmerReachedSound = transform.Find("FarmerReachedDialogue").GetComponent<AudioSource>();
        Farmer.GetComponent<Animator>().SetBool("Sit", true);
        StartCoroutine(StartMovePlayer());
    }

    void Update()
    {
        // The pathPending check keeps remainingDistance from being read before a path exists, and
        // PlayerReachedFarmer clears isMoving so this fires once.
        if (isMoving && !PlayerAgent.pathPending && PlayerAgent.remainingDistance <= PlayerAgent.stoppingDistance)
        {

            PlayerReachedFarmer();
        }
        if (isPlayerReached && !isFarmerReached)
        {
            // The player's destination follows the farmer every frame, and the stoppingDistance of
            // 5 set in FarmerToAnimal keeps it 5 units behind. isFarmerReached stops this block
            // once the farmer arrives.
            PlayerAgent.SetDestination(Farmer.transform.position);
            if (FarmerAgent.remainingDistance <= FarmerAgent.stoppingDistance)
            {
                FarmerReachedAnimal();
            }
        }
        // The child TweenPosition runs only while the agent is moving.
        if (PlayerAgent.velocity != Vector3.zero)
        {
            Player.GetComponentInChildren<TweenPosition>().enabled = true;
        }
        else
        {
            Player.GetComponentInChildren<TweenPosition>().enabled = false;
        }
    }

    void PlayerReachedFarmer()
    {

        isMoving = false;
        Farmer.transform.LookAt(Player.transform);
        // Zeroing the x and z angles keeps only the yaw, so LookAt cannot tilt the models.
        Farmer.transform.eulerAngles = new Vector3(0, Farmer.transform.eulerAngles.y, 0);
        // The player's agent stays off during the conversation and is turned back on in
        // FarmerToAnimal.
        PlayerAgent.enabled = false;
        Player.transform.LookAt(Farmer.transform);
        Player.transform.eulerAngles = new Vector3(0, Player.transform.eulerAngles.y, 0);
        Farmer.GetComponent<Animator>().SetBool("Sit", false);
        Farmer.GetComponent<Animator>().SetBool("TalkStand", true);
        StartCoroutine(FarmerToAnimal());
    }
    void FarmerReachedAnimal()
    {
        isFarmerReached = true;
        // With root motion on, a Speed of 0 and a Direction of 90, the farmer turns in place until
        // StopTurnFarmer resets the Direction after 1.25 seconds.
        Farmer.GetComponent<Animator>().applyRootMotion = true;
        Farmer.GetComponent<Animator>().SetFloat("Speed", 0);
        Farmer.GetComponent<Animator>().SetFloat("Direction", 90);
        StartCoroutine(StopTurnFarmer());

    }
    IEnumerator StopTurnFarmer()
    {
        yield return new WaitForSeconds(1.25f);
        Farmer.GetComponent<Animator>().SetFloat("Direction", 0);
        FarmerAgent.enabled = false;
        yield return new WaitForSeconds(1f);
        Farmer.GetComponent<Animator>().SetBool("TalkStand", true);
        FarmerReachedSound.Play();
        // Dialog2 is indexed by the level number minus 1, so level 4 uses Dialog2[3]. At 0.035
        // seconds per character, a 40-character line takes 1.4 seconds to type.
        StartCoroutine(writeText(AGM.Subtitles, AGM.Dialog2[AGM.CurrentLevelNum - 1], 0.035F));
        StartCoroutine("AnimalMoveStart");
    }
    IEnumerator AnimalMoveStart()
    {
        // Waits for the full dialogue clip before clearing the subtitles and starting the animal
        // game.
        yield return new WaitForSeconds(FarmerReachedSound.clip.length);

        AGM.Subtitles.text = string.Empty;
        AGM.StartAnimalGame();
    }
    IEnumerator FarmerToAnimal()
    {
        yield return new WaitForSeconds(1f);
        PlayerReachedSound.Play();
        PlayerAgent.enabled = true;
        StartCoroutine(writeText(AGM.Subtitles, AGM.Dialog1[AGM.CurrentLevelNum - 1], 0.035F));

        yield return new WaitForSeconds(PlayerReachedSound.clip.length);

        AGM.Subtitles.text = string.Empty;
        if (AGM.CurrentLevelNum == 1 || AGM.CurrentLevelNum == 2 || AGM.CurrentLevelNum == 5 || AGM.CurrentLevelNum == 6 || AGM.CurrentLevelNum == 9)
        {
            {
                Farmer.GetComponent<Animator>().SetBool("TalkStand", false);
                yield return new WaitForSeconds(0.5f);
                Farmer.GetComponent<Animator>().applyRootMotion = false;
                Farmer.GetComponent<Animator>().SetFloat("Speed", 1);
                FarmerAgent.SetDestination(FarmerDest.transform.position);
                yield return new WaitForSeconds(1f);
                // The stopping distance is set before isPlayerReached so the player already stops
                // short when following begins.
                PlayerAgent.stoppingDistance = 5;
                isPlayerReached = true;
            }
        }
        else
        {
            StartCoroutine(AGM.CallDriveScene());
        }

    }
    IEnumerator StartMovePlayer()
    {
        yield return new WaitForSeconds(1f);
        PlayerAgent.SetDestination(PlayerDest.transform.position);
        isMoving = true;
    }
    /// <summary>
    /// Shows "_", then adds one character per delay and ends by setting the full text; an empty
    /// string leaves the text empty.
    /// </summary>
    IEnumerator writeText(Text obj, string text, float delay)
    {
        string gradualText = string.Empty;
        obj.text = "_";

        for (int i = 0; i < text.Length; i++)
        {
            gradualText += text[i];
            obj.text = gradualText;
            yield return new WaitForSeconds(delay);
        }

        obj.text = text;
    }
}
