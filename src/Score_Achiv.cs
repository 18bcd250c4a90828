/*
 * Every frame, compares the saved _1 score with the goal saved as scr_achiv, shows text such as 90
 * / 160, and shows on instead of off once the goal is met.
 */
using UnityEngine;

public class Score_Achiv : MonoBehaviour {

	public int scr;
	public float scr_max;

	public GameObject off;
	public GameObject on;

	public UILabel chalangeLabel;
	void Start () 
	{
		// The inspector value of scr_max only seeds the goal on first run, and Stages later raises
		// it.
		if(!PlayerPrefs.HasKey("scr_achiv"))
		{
			PlayerPrefs.SetInt ("scr_achiv",(int)scr_max);
		}
		scr_max =  PlayerPrefs.GetInt ("scr_achiv");
	}
	
	public void Update () 
	{
		scr = PlayerPrefs.GetInt ("_1");
		GetComponent<UILabel>().text = scr + " / " + (int)scr_max;

		chalangeLabel.text = (int)scr_max + "+";
		if(scr < (int)scr_max)
		{	
			on.SetActive(false);
			off.SetActive(true);
		}

		if(scr >= (int)scr_max)
		{
			on.SetActive(true);
			off.SetActive(false);
		}
		
		
	}
}
