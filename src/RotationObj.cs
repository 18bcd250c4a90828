/*
 * Turns its object each frame by Dirrection times speed degrees per second.
 */
using UnityEngine;

public class RotationObj : MonoBehaviour {

	public Vector3 Dirrection;
	public float speed;
	
	void Update () 
	{	
		transform.Rotate(Dirrection * Time.deltaTime * speed);
	}

}
