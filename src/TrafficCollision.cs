/*
 * Handles crashes of the object it is attached to. Hitting a "TrafficCar" or "DamageObject" passes
 * a damage value to GameManager. Touching "Water00" fails the level with "Truck Crashed".
 */
using UnityEngine;

public class TrafficCollision : MonoBehaviour {
	bool isTextActive =false;
	GameManager GM;
	float carHealth; 
	float damageConstant;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		damageConstant = 0.01f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision col)
	{
		print (col.gameObject.name);
		if (col.gameObject.tag =="TrafficCar" || col.gameObject.tag=="DamageObject"){
				print ("Traffic Collision");
			if(!isTextActive){
			 // Damage scales with impact speed: a relative velocity of 20 units per second gives
			 // 0.01 × 20 = 0.2.
			 GM.ShowTrafficText(damageConstant * col.relativeVelocity.magnitude);
				print(damageConstant * col.relativeVelocity.magnitude);
			}
			}
		else if(col.gameObject.name =="Water00" && GM.gameState == GameManager.GameState.InGame)
			{
			print ("CALL UNITY");
			col.gameObject.GetComponent<BoxCollider>().isTrigger = true;
			GM.gameoverTextGM ="Truck Crashed";
			GM.LevelFailed();
			}

	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name =="Water00")
		{
			print ("water");
			GM.gameoverTextGM ="Truck Crashed";
			// Setting the time scale to 0 freezes physics and scaled-time waits before the failure
			// is reported.
			Time.timeScale =0;
			GM.LevelFailed();
		}
	}
}
