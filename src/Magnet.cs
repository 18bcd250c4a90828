/*
 * Timed power-up button: a click spends one charge from the key in Pow, enables the FollowPlayer
 * component mag and empties the sprite fill, which then climbs over duration seconds. When the
 * fill nears full, mag is switched off and the button greys out. It unlocks again once the Player
 * is five levels past the level at use, and it hides after a use once charges reach zero.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
	
	public Player pl;
	public float duration;
	public string Pow;
	public bool Magn;
	public bool use;
	public GameObject bg;
	public Color disabled;
    public Color enabled;
	public FollowPlayer mag;
	public int lvl;
	
	void Awake()
	{
		if(PlayerPrefs.GetInt(Pow) == 0)
		{
			gameObject.GetComponent<UISprite>().enabled = false;
			gameObject.collider.isTrigger = true;
			bg.SetActive(false);
		}
	}
	
	void Update()
	{
		if(PlayerPrefs.GetInt(Pow) == 0 && use)
		{
			gameObject.SetActive(false);
			bg.SetActive(false);
		}	
		
		if(Magn)
		{
			// Fill grows by deltaTime / duration each frame, so with duration 10 it crosses 0.98
			// after about 9.8 seconds of game time.
			gameObject.GetComponent<UISprite>().fillAmount += Time.deltaTime / duration;
		}
		// A fill of 0.98 or more while the magnet runs ends the timer; clearing Magn straight after
		// keeps it from firing twice.
		if(gameObject.GetComponent<UISprite>().fillAmount >= 0.98f && Magn && !use)
		{
			gameObject.collider.enabled = false;			
			gameObject.GetComponent<UISprite>().color = disabled;
			bg.SetActive(false);
			Magn = false;
			mag.enabled = false;
			gameObject.GetComponent<UISprite>().fillAmount = 1;
			use = true;
		}	
		// Used at level 4, the button is ready again at level 9, provided a charge is left.
		if(pl.lvl - lvl >= 5 && PlayerPrefs.GetInt(Pow) > 0  && use)
		{
			bg.SetActive(true);								
			use = false;	
			gameObject.collider.enabled = true;
			gameObject.GetComponent<UISprite>().color = enabled;			
		}
	}
	
	void OnClick () 
	{		
		gameObject.collider.enabled = false;
		
		if(PlayerPrefs.GetInt(Pow) > 0 && !use)
		{
			lvl = pl.lvl;
			
			gameObject.GetComponent<UISprite>().fillAmount = 0;
			Magn = true;	
			mag.enabled = true;
			
			PlayerPrefs.SetInt (Pow, PlayerPrefs.GetInt(Pow) - 1);
			

		}
	}
}
