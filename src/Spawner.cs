/*
 * Spawns objects one by one under this spawner's parent, at its position and at sprite depth -10.
 * Each one is pushed according to the spawner's name and then given a random spin.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	public GameObject[] Objs;

	
	/// <summary>
	/// Each call starts its own coroutine, so overlapping calls spawn in parallel.
	/// </summary>
	public void StartSpawn(int count,int id, float minWait, float maxWait){
		StartCoroutine(StartS(count,id,minWait,maxWait));
	}

	/// <summary>
	/// Spawns count objects, each after its own random wait between minWait and maxWait; a count of
	/// zero spawns nothing.
	/// </summary>
	IEnumerator StartS(int count, int id, float minWait, float maxWait){
		for (int i = 0;i < count;i++){
			float wait = Random.Range(minWait,maxWait);
			yield return new WaitForSeconds(wait);
			GameObject obj = Instantiate(Objs[id],gameObject.transform.position,Quaternion.identity) as GameObject;
			obj.transform.parent = transform.parent;
			obj.GetComponent<UISprite>().depth = -10;
			// LeftS pushes right by 10 to 34 units, and other names without a matching check get
			// no push.
			if(gameObject.name == "LeftS")
				obj.rigidbody.AddForce(new Vector3( Random.Range(10,35), 0,0));
			if(gameObject.name == "RightS")
				obj.rigidbody.AddForce(new Vector3( Random.Range(-10,-35), 0,0));
			if(gameObject.name == "TopS1" || gameObject.name == "TopS2")
				obj.rigidbody.AddForce(new Vector3( Random.Range(-13,13), 0,0));
			obj.rigidbody.AddTorque(new Vector3(0,0,Random.Range(-15,90)));
		}
	}
}
