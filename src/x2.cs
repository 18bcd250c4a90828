/*
 * Timed power-up button: one charge from the key in Pow sets the shared "Multiply" value to 2,
 * which doubles the Player's hit score, climb and level-up bonus. "Multiply" returns to 1 once the
 * sprite fill nears full. The button then greys out until the Player is five levels past the level
 * at use, and after a use it hides once charges reach zero.
 */
using UnityEngine;

public class x2 : MonoBehaviour {
	
	public Player pl;
	public float duration;
	public string Pow;
	public bool x2On;
	public bool use;
	public GameObject bg;
    public Color disabled;
    public Color enabled;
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

		if(x2On)
		{
			// With duration 8 the doubling lasts about 7.8 game seconds, and a slowed timeScale
			// stretches that in real time.
			gameObject.GetComponent<UISprite>().fillAmount += Time.deltaTime / duration;
		}
		if(gameObject.GetComponent<UISprite>().fillAmount >= 0.98f && x2On && !use)
		{
			x2On = false;
			PlayerPrefs.SetInt("Multiply", 1);
			gameObject.GetComponent<UISprite>().color = disabled;
			gameObject.collider.enabled = false;		
			bg.SetActive(false);
			gameObject.GetComponent<UISprite>().fillAmount = 1;
			use = true;			
		}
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
			x2On = true;
			PlayerPrefs.SetInt("Multiply", 2);
			PlayerPrefs.SetInt (Pow, PlayerPrefs.GetInt(Pow) - 1);
		}
	}
}
