/*
 * Restart button: a click stores the Player's score under "_1" when none is stored or it beats the
 * stored value, then reloads the current scene. Update copies pl.cur_scr every frame so the click
 * sees the latest score.
 */
using UnityEngine;

public class Restart : MonoBehaviour {
	
	public AdmobMIRETRA x;
	
	public Player pl;
	
	public int cur_scr;

	void Start()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			x = GameObject.FindGameObjectWithTag("Adv").GetComponent<AdmobMIRETRA>();
		}
	}
	
	void Update()
	{
		cur_scr = pl.cur_scr;
	}
	
	void OnClick () 
	{	
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			x.showBanner();
		}				
		if(!PlayerPrefs.HasKey("_1"))
		{
			PlayerPrefs.SetInt("_1", cur_scr);
		}
		
		if(PlayerPrefs.HasKey("_1") && cur_scr > PlayerPrefs.GetInt("_1"))
		{
			PlayerPrefs.SetInt("_1", cur_scr);
		}
		Application.LoadLevel(Application.loadedLevel);
	}
}
