/*
 * Turns the object's Renderer on and off every half second by starting the blink coroutine again
 * at the end of each cycle.
 */
using UnityEngine;
using System.Collections;

public class IndicatorScript : MonoBehaviour {

	void Start () {
		StartCoroutine ("Blink");
	}
	IEnumerator Blink()
	{
		yield return new WaitForSeconds (0.5f);
		GetComponent<Renderer> ().enabled = !GetComponent<Renderer> ().enabled;
		StartCoroutine ("Blink");
	}
	void Update () {
	
	}
}
