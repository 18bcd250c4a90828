/*
 * Timed power-up button: one charge from the key in Pow sets Time.timeScale to 0.5 while the
 * sprite fill climbs, and timeScale returns to 1 once the fill nears full. The button then greys
 * out until the Player is five levels past the level at use, and after a use it hides once charges
 * reach zero.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour {
	
	public Player pl;
	public float duration;
	public string Pow;
	public bool slomo;
	public bool use;
	public GameObject bg;
    public Color disabled;
    public Color enabled;
	public int lvl;
	public bool on;
	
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

		if(slomo)
		{
			// deltaTime is scaled by timeScale, so with duration 5 the fill takes 4.9 game
			// seconds, about 9.8 real seconds.
			gameObject.GetComponent<UISprite>().fillAmount += Time.deltaTime / duration;
			on = true;
		}
		if(gameObject.GetComponent<UISprite>().fillAmount >= 0.98f && slomo && !use)
		{
			gameObject.collider.enabled = false;			
			gameObject.GetComponent<UISprite>().color = disabled;
			bg.SetActive(false);
			// This is the only place in the class that undoes the slowdown, so the effect ends
			// only once the fill nears full.
			Time.timeScale = 1;
			slomo = false;
			on = false;
			gameObject.GetComponent<UISprite>().fillAmount = 1;
			use = true;
		}
		// Used at level 2, the button is ready again at level 7 if a charge remains.
		if(pl.lvl - lvl >= 5 && PlayerPrefs.GetInt(Pow) > 0 && use)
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
			slomo = true;
			Time.timeScale = 0.5f;
			
			PlayerPrefs.SetInt (Pow, PlayerPrefs.GetInt(Pow) - 1);
			

		}
	}
}
