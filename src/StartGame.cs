/*
 * Loads the scene at build index 1 as soon as this object starts.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	void Start(){
		Application.LoadLevel (1);
	}
}
