/*
 * Toggles sound on click by setting both AudioListener and NGUI volume, tints the sprite cols[0]
 * for on and cols[1] for off, and saves the choice under sound.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {
	
	public bool on;
	public int state;
	public Color[] cols;

	void Awake(){
		// On a first run there is no key, so sound starts on.
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);
		}
		state = PlayerPrefs.GetInt("sound");
		if(state == 1)
		{
			gameObject.GetComponent<UISprite>().color = cols[0];
			AudioListener.volume = 1;
			NGUITools.soundVolume = 1;
			on = true;
		}
		if(state == 0)
		{
			gameObject.GetComponent<UISprite>().color = cols[1];
			AudioListener.volume = 0;
			NGUITools.soundVolume = 0;
			on = false;
		}
	}
	
	
	
	void OnClick () {
		if(on == true)
		{
			gameObject.GetComponent<UISprite>().color = cols[1];
			AudioListener.volume = 0;
			NGUITools.soundVolume = 0;
			PlayerPrefs.SetInt("sound",0);
			on = false;
			// Without this return, the check below would flip the state straight back.
			return;
		}
		if(on == false)
		{
			gameObject.GetComponent<UISprite>().color = cols[0];
			AudioListener.volume = 1;
			NGUITools.soundVolume = 1;
			PlayerPrefs.SetInt("sound",1);
			on = true;
			return;
		}
	}
}
