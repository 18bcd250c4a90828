/*
 * Switches obj off and back on in an endless loop, waiting time seconds before each switch, with
 * each Blink pass starting the next one.
 */
using UnityEngine;
using System.Collections;

public class Blick : MonoBehaviour {

	public float time;
	public GameObject obj;
	void Start () 
	{
		StartCoroutine (Blink());

	
	}


	IEnumerator Blink()
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
		yield return new WaitForSeconds(time);
		obj.SetActive(true);
		repeat();
	}

	void repeat()
	{
		StartCoroutine (Blink());
	}
}
