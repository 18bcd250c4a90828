/*
 * At Start, if the saved double_px_hit is at least 1, this shows the on objects, hides the off
 * ones and adds reward to px_count.
 */
using UnityEngine;

public class Double_hit_Achiv : MonoBehaviour {

	public int px;
	public GameObject[] off;
	public GameObject[] on;

	public int reward;

	bool one;
	void Start () 
	{
		px =  PlayerPrefs.GetInt ("double_px_hit");
		if(px >= 1 && !one) 
		{
			foreach (var item in on) 
			{
				item.SetActive(true);
			}
			foreach (var item in off)
			{
				item.SetActive(false);
			}
			
			// Achiv_4 is set after the check, so the reward is paid only once across sessions.
			if(PlayerPrefs.GetInt("Achiv_4") != 1)
			{
				PlayerPrefs.SetInt("px_count", PlayerPrefs.GetInt("px_count") + reward);
			}
			PlayerPrefs.SetInt("Achiv_4", 1);
			one = true;
		}
	}

}
