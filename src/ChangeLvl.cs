/*
 * Button that spends one charge from the key in Pow to raise the Player's level by one. It stays
 * greyed until the player is five levels past the recorded level, and it hides when no charges
 * remain.
 */
using UnityEngine;

public class ChangeLvl : MonoBehaviour {
	
	public Player pl;
	public string Pow;
	public bool use;
    public Color disabled;
    public Color enabled;
	public int lvl;
	
	void Awake()
	{
		if(PlayerPrefs.GetInt(Pow) == 0)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update()
	{
		if(PlayerPrefs.GetInt(Pow) == 0)
		{
			gameObject.SetActive(false);
		}		
		// lvl is recorded before the level rises, so a use at level 3 records 3, moves the player
		// to 4 and re-enables at 8.
		if(PlayerPrefs.GetInt(Pow) > 0 && use && pl.lvl - lvl < 5)
		{
			gameObject.collider.enabled = false;
			gameObject.GetComponent<UISprite>().color = disabled;
		}
		if(pl.lvl - lvl >= 5 && PlayerPrefs.GetInt(Pow) > 0)
		{
			use = false;	
			gameObject.collider.enabled = true;
			gameObject.GetComponent<UISprite>().color = enabled;			
		}
	}
	
	void OnClick () 
	{		
		if(PlayerPrefs.GetInt(Pow) > 0 && !use)
		{
			lvl = pl.lvl;
			
			pl.ChangeLevel(true);
			
			PlayerPrefs.SetInt (Pow, PlayerPrefs.GetInt(Pow) - 1);
			
			use = true;
		}
	}
}
