/*
 * Every frame, compares the saved Lvl_Max with the goal saved as lvl_m, shows text such as 3 / 4,
 * and shows on instead of off once the goal is met.
 */
using UnityEngine;

public class Reach_12_lvl_Achiv : MonoBehaviour {

	public int lvl;
	public float lvl_max;

	public GameObject off;
	public GameObject on;

	public UILabel chalangeLabel;
	void Start () 
	{
		// The inspector value of lvl_max only seeds the goal on first run, and Stages later raises
		// it.
		if(!PlayerPrefs.HasKey("lvl_m"))
		{
			PlayerPrefs.SetInt ("lvl_m",(int)lvl_max);
		}
		lvl_max =  PlayerPrefs.GetInt ("lvl_m");
	}

	public void Update () 
	{
		lvl = PlayerPrefs.GetInt ("Lvl_Max");
		GetComponent<UILabel>().text = lvl + " / " + (int)lvl_max;

		chalangeLabel.text = (int)lvl_max + "+";

		if(lvl < (int)lvl_max)
		{	
			on.SetActive(false);
			off.SetActive(true);
		}

		if(lvl >= (int)lvl_max)
		{
			on.SetActive(true);
			off.SetActive(false);
		}

	
	}
}
