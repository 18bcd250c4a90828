/*
 * Sells one upgrade whose owned count lives under the PlayerPrefs key in Pow. Each purchase is
 * paid from the "px_count" balance, and the count is capped at max. Start loads the count, Update
 * prices the "ExtraLife" item, and OnClick pays, increments, saves and refreshes the labels.
 */
using UnityEngine;

public class Buy : MonoBehaviour {
	
	public int cost;
	public int count;
	public string Pow;
	public int max;
	public UISprite sp;
	public UILabel countLabel;
	public UILabel costLabel;

	public ExtraLifes ex_l;
	
	void Awake()
	{
		// The tween runs from the scene scale to 1.5 times it, so a sprite at scale 2 pulses
		// between 2 and 3.
		sp.GetComponent<TweenScale>().from = sp.transform.localScale;
		sp.GetComponent<TweenScale>().to = sp.transform.localScale * 1.5f;
	}
	
	void Start () 
	{
		count = PlayerPrefs.GetInt(Pow);
		countLabel.text = count + "/" + max;
	}
	
	void Update()
	{
		// Tiered prices for "ExtraLife" are 30, 50 and 65 at owned counts 0, 1 and 2; at any other
		// count the previous cost stays.
		if(Pow == "ExtraLife")
		{
			if(count == 0)
			{
				cost = 30;
				costLabel.text = cost.ToString() + ":";				
			}
			if(count == 1)
			{
				cost = 50;
				costLabel.text = cost.ToString() + ":";				
			}
			if(count == 2)
			{
				cost = 65;
				costLabel.text = cost.ToString() + ":";				
			}
		}
	}
	
	void OnClick () 
	{
		if(count < max && PlayerPrefs.GetInt("px_count") >= cost)
		{
			PlayerPrefs.SetInt("px_count",PlayerPrefs.GetInt("px_count") - cost);

			sp.GetComponent<TweenScale>().Toggle();
			count ++;
			PlayerPrefs.SetInt(Pow, count);
		}
		if(Pow == "ExtraLife")
		{
			ex_l.Upd();
		}
		countLabel.text = count + "/" + max;
	}
}
