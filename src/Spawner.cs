using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	public GameObject[] Objs;

	
	public void StartSpawn(int max,int id, float w1, float w2){
		StartCoroutine(StartS(max,id,w1,w2));
	}

	/// <summary>
	/// Spawns max objects, each after its own random wait between w1 and w2; a max of zero spawns
	/// nothing.
	/// </summary>
	IEnumerator StartS(int max, int id, float w1, float w2){
		for (int i = 0;i < max;i++){
			float wait = Random.Range(w1,w2);
			yield return new WaitForSeconds(wait);
			GameObject obj = Instantiate(Objs[id],gameObject.transform.position,Quaternion.identity) as GameObject;
			obj.transform.parent = transform.parent;
			// Places spawned sprites behind other widgets.
			obj.GetComponent<UISprite>().depth = -10;
			// Push direction depends on the spawner's object name, so renaming a spawner loses its
			// sideways force.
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
