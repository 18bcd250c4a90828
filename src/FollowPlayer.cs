using UnityEngine;

/// <summary>
/// The magnet's effect: while enabled, shapes of the block's colour are drawn sideways toward the
/// block.
/// </summary>
public class FollowPlayer : MonoBehaviour {

	public Player pl;
	public float speed;

	void Update () 
	{
		foreach(GameObject o in GameObject.FindGameObjectsWithTag("Obj"))
		{
			if(o.GetComponent<Obj>().col == pl.color)
			{
				Vector3 pos = o.transform.position;
				Vector3 target = new Vector3(pl.transform.position.x, pos.y, pos.z);
				o.transform.position = Vector3.Lerp(pos, target, speed * Time.deltaTime);
			}
		}
	}
}
