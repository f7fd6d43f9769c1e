/*
 * Measures the object's height above the ground each frame with a downward raycast. It sets
 * isLifted, fails the level when the object is more than 30 units from the ground or has nothing
 * below it, and calls CheckLevelEnd once it rests inside the EndPoint trigger. While it touches
 * the Player it sets GM.isLifterFull from its height.
 */
using UnityEngine;

public class LiftObjectScript : MonoBehaviour
{
    GameManager GM;
    public bool isLifted;
    float hitDistance;
    bool isDone;
    void Start()
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
    }


    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit))
        {

            hitDistance = hit.distance;
        }
        else
        {
            // With no hit, the distance is set to infinity so the fail check below triggers, and
            // hitDistance keeps its last value.
            hit.distance = Mathf.Infinity;
        }
        Debug.DrawLine(transform.position, hit.point);
        // The 3 to 6 range sets lifted and anything below 2 clears it; between 2 and 3, or between
        // 6 and 30, the previous state is kept.
        if (hit.distance > 3 && hit.distance < 6)
        {
            isLifted = true;
        }
        else if (hit.distance < 2 && isLifted)
        {
            isLifted = false;
        }
        if (hit.distance > 30)
        {
            isLifted = false;
            if (GM.gameState == GameManager.GameState.InGame)
            {
                GM.LevelFailed();
            }
        }
    }


    void OnTriggerStay(Collider colObj)
    {
        // Only counts when resting near the ground, below 2.2, and isDone makes it fire once.
        if (colObj.tag == "EndPoint" && GM.gameState == GameManager.GameState.InGame && !isDone && hitDistance < 2.2f)
        {
            isDone = true;
            GM.CheckLevelEnd();
        }
    }

    void OnCollisionEnter(Collision collObj)
    {

    }
    void OnCollisionStay(Collision collObj)
    {
        if (collObj.gameObject.tag == "Player" && GM.gameState == GameManager.GameState.InGame && !isDone)
        {
            {
                // A height above 2.5 counts as carried by the lifter.
                if (hitDistance > 2.5f)
                {
                    GM.isLifterFull = true;
                }
                else
                {
                    GM.isLifterFull = false;
                }
            }
        }
    }
}
