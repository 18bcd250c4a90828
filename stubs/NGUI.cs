// Stand-in for the NGUI user-interface library: the widgets the game's scripts set, keeping
// their values; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1);
	public float fillAmount = 1;
	public int depth;
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

/// <summary>
/// Scales its object between from and to; each Toggle plays the scale the other way.
/// </summary>
public class TweenScale : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	bool forward;

	public void Toggle () {
		forward = !forward;
		transform.localScale = forward ? to : from;
	}
}

public class UIScrollBar : MonoBehaviour {
	float value;

	/// <summary>The slider's position, held to 0..1.</summary>
	public float scrollValue {
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}

public static class NGUITools {
	public static float soundVolume = 1;
}
