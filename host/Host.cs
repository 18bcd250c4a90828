using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game. It loads scene 0, runs frames of 1/60 s and
/// takes a player's taps, swipes and collisions as typed commands, one a line.
/// </summary>
public static class Host {

	public const float FrameLength = 1f / 60;

	/// <summary>Arguments: a platform (e.g. Android) and a number to seed Random, both optional.</summary>
	public static void Main (string[] args) {
		foreach (string arg in args) {
			int seed;
			if (int.TryParse(arg, out seed))
				UnityEngine.Random.seed = seed;
			else
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), arg);
		}
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Do(line));
	}

	/// <summary>Loads scene 0, which opens the game scene, and runs until the game has started.</summary>
	public static void Begin () {
		Scenes.Register();
		Application.LoadLevel(0);
		Run(2 * FrameLength);
	}

	/// <summary>Follows one command and returns what it has to say.</summary>
	public static string Do (string line) {
		string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length == 0 ? "" : w[0]) {
			case "":
				return "";
			case "run":
				Run(Number(w[1]));
				return "";
			case "click":
				return Click(w[1]);
			case "hit":
				return Hit(w.Length > 1 ? w[1] : null);
			case "touch":
				Input.touches = new Touch[] { new Touch { phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), position = new Vector2(Number(w[2]), Number(w[3])) } };
				Engine.Frame(FrameLength);
				Input.touches = new Touch[0];
				return "";
			case "slide":
				return Slide(w[1], Number(w[2]));
			case "show":
				return Show();
			}
			return "unknown command: " + w[0] + "\n";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			return "cannot follow \"" + line.Trim() + "\": " + e.Message + "\n";
		}
	}

	public static GameObject Find (string name) {
		return Engine.Objects.Find(o => o.name == name);
	}

	static float Number (string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Run (float seconds) {
		for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
			Engine.Frame(FrameLength);
	}

	/// <summary>Taps a button, as NGUI's raycast would: only while it is active and its collider is on.</summary>
	static string Click (string name) {
		GameObject go = Find(name);
		if (go == null)
			return "no active object named " + name + "\n";
		if (go.collider == null || !go.collider.enabled)
			return name + " takes no taps now\n";
		go.SendMessage("OnClick");
		return "";
	}

	/// <summary>A falling shape strikes the block: the first named so, or the oldest.</summary>
	static string Hit (string name) {
		GameObject block = Engine.Objects.Find(o => o.GetComponent<Player>() != null);
		if (block == null || !block.collider.enabled)
			return "the block takes no hits now\n";
		GameObject shape = Engine.Objects.Find(o => o.CompareTag("Obj") && (name == null || o.name == name));
		if (shape == null)
			return "no falling shape" + (name == null ? "" : " named " + name) + "\n";
		block.SendMessage("OnCollisionEnter", new Collision { gameObject = shape });
		return "";
	}

	static string Slide (string name, float value) {
		GameObject go = Find(name);
		UIScrollBar bar = go == null ? null : go.GetComponent<UIScrollBar>();
		if (bar == null)
			return "no slider named " + name + "\n";
		bar.scrollValue = value;
		return "";
	}

	/// <summary>What the screen would show: labels, sprites, falling shapes and what is playing.</summary>
	static string Show () {
		StringBuilder text = new StringBuilder();
		GameObject block = Engine.Objects.Find(o => o.GetComponent<Player>() != null);
		if (block != null)
			text.AppendLine("height " + block.GetComponent<Player>().to.y);
		foreach (GameObject o in Engine.Objects) {
			UILabel label = o.GetComponent<UILabel>();
			UISprite sprite = o.GetComponent<UISprite>();
			AudioSource audio = o.audio;
			bool playing = audio != null && audio.isPlaying;
			if (sprite != null && !sprite.enabled)
				sprite = null;
			if (label == null && sprite == null && !o.CompareTag("Obj") && !playing)
				continue;
			text.Append(o.name + " " + o.transform.position);
			if (label != null)
				text.Append(" \"" + label.text + "\"");
			if (sprite != null)
				text.Append(" " + sprite.color + " fill " + sprite.fillAmount.ToString("0.##"));
			if (playing)
				text.Append(" plays " + audio.clip.name);
			text.AppendLine();
		}
		return text.ToString();
	}
}
