/*
 * Shows the stored px_count integer on this label, reading it again every frame.
 */
using UnityEngine;

public class pixels : MonoBehaviour {

	public int px_count;

	void Start () {
		
	}
	

	void Update () {
		px_count = PlayerPrefs.GetInt("px_count");
		gameObject.GetComponent<UILabel>().text = px_count.ToString();
	}
}
