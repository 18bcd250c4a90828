/*
 * Restores the scrollbar from the saved Sense value. Each frame it sets scr.speed to 300 +
 * value*500, so 0.5 gives 550, and saves the value back.
 */
using UnityEngine;

public class Sense : MonoBehaviour {

	public Scroll scr;
	public int max;
	public int min;
	public float sens;
	
	void Start () {
		if(PlayerPrefs.HasKey("Sense")){
			gameObject.GetComponent<UIScrollBar>().scrollValue = PlayerPrefs.GetFloat("Sense");
		}
	}
	void Update () {
		sens = 300 + gameObject.GetComponent<UIScrollBar>().scrollValue*500f;
		scr.speed = sens;
		PlayerPrefs.SetFloat("Sense",gameObject.GetComponent<UIScrollBar>().scrollValue);
	}
}
