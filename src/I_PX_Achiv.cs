/*
 * Every frame, compares the saved total_px_hit with the goal saved as totalPX, shows text such as
 * 12 / 29, and shows on instead of off once the goal is met.
 */
using UnityEngine;

public class I_PX_Achiv : MonoBehaviour {

	public int px;
	public float total;

	public GameObject off;
	public GameObject on;

	public UILabel chalangeLabel;


	void Start () 
	{
		// The inspector value of total only seeds the goal on first run, and Stages later raises
		// it.
		if(!PlayerPrefs.HasKey("totalPX"))
		{
			PlayerPrefs.SetInt ("totalPX",(int)total);
		}
		total =  PlayerPrefs.GetInt ("totalPX");

	}

	public void Update () 
	{

		px =  PlayerPrefs.GetInt ("total_px_hit");
		GetComponent<UILabel>().text = px + " / " + (int)total;

		chalangeLabel.text = (int)total + "+";

		if(px < (int)total)
		{	
			on.SetActive(false);
			off.SetActive(true);
		}
		
		if(px >= (int)total)
		{
			on.SetActive(true);
			off.SetActive(false);
		}
	
	}
}
