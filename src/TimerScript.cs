/*
 * Counts down a level timer on each physics step while GameManager reports the InGame state. The
 * timer shows the remaining time as "mm:ss" and fails the level with "Time Over" when the display
 * reaches "00:01". StopCollision disables this component during a stop, which pauses the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {
	public Text countDownText;
	public float countDownSeconds;
	// Use this for initialization
	void Awake () {
	
	}
	void FixedUpdate()
	{
		if (gameObject.GetComponent<GameManager>().gameState ==GameManager.GameState.InGame)
		{

			countDownSeconds -= Time.deltaTime;
			
			// For example, 75.4 seconds gives minute 1 and second 15, which displays as "01:15".
			float minute = Mathf.Floor(countDownSeconds / 60); 
			 
			float second = Mathf.RoundToInt(countDownSeconds % 60);
			
			// A remainder such as 59.6 rounds to 60: it carries into the minute and is shown as "00".
			if(second == 60)
			{
				second = 0;
				minute++;
			}
			
			string mins =string.Empty;
			string secs =string.Empty;
			
			if(minute < 10)
			{
				mins = "0" + minute.ToString();
			}
			else
			{
				mins = minute.ToString();			
			}
			
			if(second < 10)
			{
				secs = "0" + second.ToString();
			}
			else
			{
				secs = second.ToString();			
			}
			
			countDownText.text =  mins  + ":" + secs  ;
			
			
			// The failure check compares the formatted text, so it fires while the remaining time
			// rounds to one second with zero minutes, roughly between half a second and one and a
			// half seconds.
			if(mins == "00" && secs == "01")
			{
				print("LEVEL FAILED");
				GetComponent<GameManager>(). gameoverTextGM ="Time Over";
				GetComponent<GameManager>(). LevelFailed();
			}
		}
		
	}
}
