using UnityEngine;

public class ManCollision : MonoBehaviour {

	GameManager GM;
	// Use this for initialization
	void Start () {

		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		
	}
	
	// Update is called once per frame
	void Update () {

		

	}

	void OnCollisionEnter(Collision ColObj)
	{
		print(ColObj.gameObject.tag);
		if (ColObj.gameObject.tag == "Player")
		{
			Destroy(this.gameObject);
		}
	}

}
