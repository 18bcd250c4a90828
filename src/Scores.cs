/*
 * Shows three saved integers from PlayerPrefs under keys _1, _2 and _3 in the matching labels, and
 * shows 0 for any key not yet stored.
 */
using UnityEngine;

public class Scores : MonoBehaviour {
	
	public UILabel _1;
	public UILabel _2;
	public UILabel _3;

	void Start () {
	
		if (PlayerPrefs.HasKey ("_1")){
			_1.text = PlayerPrefs.GetInt("_1").ToString();
		}
		if (!PlayerPrefs.HasKey ("_1")){
			_1.text = "0";
		}

		if (PlayerPrefs.HasKey ("_2")){
			_2.text = PlayerPrefs.GetInt("_2").ToString();
		}
		if (!PlayerPrefs.HasKey ("_2")){
			_2.text = "0";
		}

		if (PlayerPrefs.HasKey ("_3")){
			_3.text = PlayerPrefs.GetInt("_3").ToString();
		}
		if (!PlayerPrefs.HasKey ("_3")){
			_3.text = "0";
		}
	}
}
