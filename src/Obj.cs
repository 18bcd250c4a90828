/*
 * Holds a string field col, empty by default, for other components.
 */
using UnityEngine;

public class Obj : MonoBehaviour {
	public string col="";
}
