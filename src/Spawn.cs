/*
 * Runs an endless loop. It picks one of four spawners at random, has it spawn a random number of
 * one random object kind, waits a random time and picks again. The *_act flags record only the
 * latest pick, and earlier spawners keep running their own queues.
 */
using UnityEngine;
using System.Collections;

public class Spawn : MonoBehaviour {

	public GameObject Top;
	public GameObject Top1;
	public GameObject Right;
	public GameObject Left;
	public bool Top_act;
	public bool Top1_act;
	public bool Right_act;
	public bool Left_act;
	
	
	public int max_obj_on_Spawner;
	public int min_obj_on_Spawner;
	
	
	public float minT_Change_Spawner;
	public float maxT_Change_Spawner;
	
	
	public float minT_obj_spwn;
	public float maxT_obj_spwn;
	
	void Start () {
		Choose ();
	}
	void Choose () {
		// The integer Random.Range excludes its upper bound, so id is 1 to 4, one for each case.
		int id = Random.Range (1, 5);
		switch (id) {
		case 1:
			StartCoroutine(Spawn_Act(Left));
			Left_act = true;
			Right_act = false;
			Top_act = false;
			Top1_act = false;
			break;
		case 2:
			StartCoroutine(Spawn_Act(Right));
			Left_act = false;
			Right_act = true;
			Top_act = false;
			Top1_act = false;
			break;
		case 3:
			StartCoroutine(Spawn_Act(Top));
			Left_act = false;
			Right_act = false;
			Top_act = true;
			Top1_act = false;
			break;
		case 4:
			StartCoroutine(Spawn_Act(Top1));
			Left_act = false;
			Right_act = false;
			Top_act = false;
			Top1_act = true;
			break;
		}
	}
	IEnumerator Spawn_Act(GameObject spw)
	{
		// Both ranges exclude the upper bound: id is 0 to 2, so each spawner's Objs needs at least
		// three entries, and count runs from min to max minus one.
		int id = Random.Range (0, 3);
		int count = Random.Range (min_obj_on_Spawner, max_obj_on_Spawner);
		spw.GetComponent<Spawner>().StartSpawn(count,id,minT_obj_spwn,maxT_obj_spwn);
		// Choose starts a fresh coroutine, so the loop goes on without waiting for the spawner's
		// queue to finish.
		yield return new WaitForSeconds(Random.Range(minT_Change_Spawner,maxT_Change_Spawner));
		Choose();
	}
}
