/*
 * Keeps the stage saved as st. When the goals of all three achievement components are met, it
 * advances the stage, raises each goal in memory and in PlayerPrefs, and pays coins into px_count.
 */
using UnityEngine;

public class Stages : MonoBehaviour {

	public int stage = 1;
	public Reach_12_lvl_Achiv reach;
	public I_PX_Achiv i_px;
	public Score_Achiv scr_a;
	public float n;

	public UILabel stage_label;

	public bool reset;
	public bool cheat;

	public int stage_reward;
	public UILabel st_rw;
	void Start () 
	{
		if(!PlayerPrefs.HasKey("st"))
		{
			PlayerPrefs.SetInt("st",1);
		}
		stage = PlayerPrefs.GetInt ("st");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(reset)
		{
			// While reset stays set, saved data is deleted again on every frame.
			PlayerPrefs.DeleteAll();		
		}
		if(cheat)
		{
			PlayerPrefs.SetInt("px_count",1000);
		}
		if(reach.lvl >= reach.lvl_max && i_px.px >= i_px.total && scr_a.scr >= scr_a.scr_max)
		{
			// The reward uses the stage before the increment, so leaving stage 2 pays 4 and sets
			// the goals to level 3, (int)(20*3*1.45) = 87 hits and 40*3*3 = 360 score.
			stage_reward = 2*stage;
			stage++;
			reach.lvl_max = stage;
			PlayerPrefs.SetInt ("lvl_m",stage);
			i_px.total = 20*stage*1.45f;
			PlayerPrefs.SetInt ("totalPX",(int)(20*stage*1.45f));
			scr_a.scr_max = 40*stage*stage;
			PlayerPrefs.SetInt("scr_achiv",40*stage*stage);
			PlayerPrefs.SetInt("px_count",PlayerPrefs.GetInt("px_count")+stage_reward);
			PlayerPrefs.SetInt("st",stage);
		}
		stage_label.text = "STAGE " + stage;

		// This is the reward the next advance will pay.
		st_rw.text = (2* stage).ToString();

	}

}
