/*
 * Shows the count stored under Pow as three hearts, full colour for each life held and faded for
 * the rest; Buy and Player call Upd after changing it.
 */
using UnityEngine;

public class ExtraLifes : MonoBehaviour {
	
	public string Pow;
	public UISprite[] hearts;
	public Color a_norm;
	public Color a_alpha;
	
	void Start()
	{
		Upd();
	}
	
	public void Upd () 
	{
		int lives = PlayerPrefs.GetInt(Pow);
		
		// Counts outside 0 to 3 match no case and leave the hearts unchanged.
		switch(lives)
		{
		case 0:
			hearts[0].color = a_alpha;
			hearts[1].color = a_alpha;
			hearts[2].color = a_alpha;
			break;
		case 1:
			hearts[0].color = a_norm;
			hearts[1].color = a_alpha;
			hearts[2].color = a_alpha;
			break;
		case 2:
			hearts[0].color = a_norm;
			hearts[1].color = a_norm;
			hearts[2].color = a_alpha;
			break;
		case 3:
			hearts[0].color = a_norm;
			hearts[1].color = a_norm;
			hearts[2].color = a_norm;
			break;
		}
	}
}
