/*
 * Runs one round for a player with a random colour. Same-coloured hits add score and raise the
 * target height of the marker Current, while a mismatch lowers it, recolours the player and clears
 * the field. Update eases the marker toward the target, levels up when to.y reaches 188, and at
 * -50 either spends a stored extra life or ends the game and stores the best score. Each level
 * change copies a row of the diff table, built in Start, into spawn. The shared PlayerPrefs values
 * "Multiply", "px_count" and "ExtraLife" tie it to the power-up and shop scripts.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	
	public string color;
	public UILabel score;
	public UILabel level;
	/// <summary>
	/// scr is the shown score, stepped toward cur_scr, which is the real total that hits and
	/// level-ups add to.
	/// </summary>
	public int scr;
	public int cur_scr;
	public GameObject Current;
	public GameObject CurrentSprite;
	public UISprite LevelUp;
	public float speed;
	public float a_plus;
	/// <summary>
	/// Target position for Current: a hit raises y by 18 times the multiplier and a miss lowers it
	/// by 90, and 188 or -50 trigger level-up or the loss check.
	/// </summary>
	public Vector3 to;
	/// <summary>
	/// Indexes 0, 1 and 2 pair with "Red", "Green" and "Blue" throughout.
	/// </summary>
	public Color[] colors;
	public GameObject part;	
	public bool level_up;
	public Spawn spawn;
	/// <summary>
	/// Blink overwrites index 2 with the marker's current colour before cycling through the three
	/// entries.
	/// </summary>
	public Color[] On_Off;
	public GameObject Panel;
	public UILabel scoreLose;
	public UILabel Hscore;
	public ParticleSystem points;	
	public AudioClip LevelUP;
	public AudioClip GameOver;
	public AudioClip Hit;
	/// <summary>
	/// GameOver_bool and score_on let the reward, sound and best-score work run once, even though
	/// the loss branch repeats every frame.
	/// </summary>
	public bool GameOver_bool;	
	public bool score_on;
	/// <summary>
	/// Counts matching hits within 0.05 seconds of each other; reaching 2 stores the
	/// "double_px_hit" flag.
	/// </summary>
	public int double_hit;
	public int PX;

	public AdmobMIRETRA x;
	public int Maxlvl;
	public UILabel Reward;

	public bool extLife;
	public GameObject PowersPanel;
	public ExtraLifes ex_l;	
	/// <summary>
	/// Levels start at 1 while diff rows start at 0, so level n reads diff[n - 1].
	/// </summary>
	public int lvl = 1;	
	/// <summary>
	/// Start writes rows 0 to Maxlvl - 2, so the array must hold at least Maxlvl - 1 entries.
	/// </summary>
	public Levels_Difficult[] diff = new Levels_Difficult[1];
	
	
	// Use this for initialization
	void  Start () {
		// Each round starts with the multiplier at 1, so a "Multiply" value of 2 left stored
		// before the scene loaded does not carry into it.
		PlayerPrefs.SetInt ("Multiply", 1);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			x = GameObject.FindGameObjectWithTag("Adv").GetComponent<AdmobMIRETRA>();
		}
		// A reload while SlowMotion is running would otherwise keep timeScale at 0.5.
		Time.timeScale = 1;
		for (int i = 0; i < (Maxlvl - 1); i++) {
			// interval = sqrt(2k) / (1.2k) for k = i + 1 and shrinks as k grows: k = 1 gives 1.414
			// / 1.2 ≈ 1.18, and k = 2 gives 2 / 2.4 ≈ 0.83.
			float interval = Mathf.Sqrt((i + 1) * 2) / ((i + 1) * 1.2f);

			// For k = 1, the max change time is 1.18 + 0.07 ≈ 1.25 and the min is 1.18 - 0.84 +
			// 0.09 ≈ 0.43.
			diff[i].maxT_Change_Spawner = interval + 0.07f;
			diff[i].minT_Change_Spawner = interval - interval/1.4f + 0.09f;
			// Integer Random.Range excludes its upper bound, so the max count is 2 or 3 and the
			// min is 1 or 2, drawn again every round.
			diff[i].max_obj_on_Spawner = Random.Range(2,4);
			diff[i].min_obj_on_Spawner = Random.Range(1,3);
			// For k = 1 the object spawn times are 1.18 / 1.2 ≈ 0.98 and 1.18 / 1.1 ≈ 1.07.
			diff[i].minT_obj_spwn = interval / 1.2f;
			diff[i].maxT_obj_spwn = interval / 1.1f;
		} 
		to = Current.transform.localPosition;
		
		// The integer range gives 1 to 3, one case per colour; the LevelUp overlay takes that
		// colour at alpha 0.4.
		int rand = Random.Range(1,4);
		
		Color levelColor;
		
		levelColor = LevelUp.color;
		
		switch(rand)
		{
		case 1:		
			color = "Red";			
			gameObject.GetComponent<UISprite>().color = colors[0];
			CurrentSprite.GetComponent<UISprite>().color = colors[0];			
			levelColor.r = colors[0].r;
			levelColor.g = colors[0].g;
			levelColor.b = colors[0].b;	
			levelColor.a = 0.4f;
			LevelUp.color = levelColor;
			points.startColor = colors[0];			
			break;
		case 2:			
			color = "Green";
			gameObject.GetComponent<UISprite>().color = colors[1];
			CurrentSprite.GetComponent<UISprite>().color = colors[1];			
			levelColor.r = colors[1].r;
			levelColor.g = colors[1].g;
			levelColor.b = colors[1].b;	
			levelColor.a = 0.4f;
			LevelUp.color = levelColor;			
			points.startColor = colors[1];			
			break;
		case 3:			
			color = "Blue";
			gameObject.GetComponent<UISprite>().color = colors[2];
			CurrentSprite.GetComponent<UISprite>().color = colors[2];	
			levelColor.r = colors[2].r;
			levelColor.g = colors[2].g;
			levelColor.b = colors[2].b;	
			levelColor.a = 0.4f;
			LevelUp.color = levelColor;
			points.startColor = colors[2];			
			break;
		}
	}
	
	// Update is called once per frame
	void  Update () {

		// Lvl_Max keeps the highest level reached across rounds: it is written on first run and
		// raised whenever lvl passes it.
		if(!PlayerPrefs.HasKey("Lvl_Max"))
		{
			PlayerPrefs.SetInt("Lvl_Max",lvl);
		}

		if(PlayerPrefs.HasKey("Lvl_Max"))
		{
			int m = PlayerPrefs.GetInt("Lvl_Max");
			if(lvl > m)
			{
				PlayerPrefs.SetInt("Lvl_Max",lvl);
			}
		}

		if(double_hit == 2)
		{
			PlayerPrefs.SetInt("double_px_hit",1);
		}
		
		// Each frame adds 5 * lvl and the clamp below stops at cur_scr, so at level 2 a jump from
		// 0 to 25 shows 10, 20, then 25.
		if(cur_scr != scr)
		{						
			scr += 5 * lvl;
			
			score.text = scr.ToString();
		} 
		
		if(scr >= cur_scr)
		{
			scr = cur_scr;
			score.text = scr.ToString();
		}
		
		// Lerp by deltaTime * speed closes a fraction of the remaining gap each frame, so the
		// marker slows as it nears the target.
		Current.transform.localPosition = Vector3.Lerp(Current.transform.localPosition, to, Time.deltaTime * speed);
		
		
		// Fires whenever to.y is 188 or more, whatever level_up holds; resetting to.y to 75 below
		// keeps it to one pass.
		if((to.y >= 188 && !level_up) || (to.y >= 188 && level_up))
		{
			level.GetComponent<TweenScale>().Toggle();
			
			gameObject.audio.clip = LevelUP;
			gameObject.audio.Play();

			// Raised before the reward and table lookup, so the bonus is 20 * new level and
			// diff[lvl - 1] is the new level's row; a level past the filled rows keeps the last one.
			lvl++;
			
			// The bonus scales with the new level and the multiplier, so reaching level 3 with the
			// multiplier at 2 adds 20 * 3 * 2 = 120.
			cur_scr += 20*lvl*PlayerPrefs.GetInt("Multiply");

			// With Maxlvl 10, levels 9 and above all read diff[8].
			spawn.maxT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_Change_Spawner;
			spawn.maxT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_obj_spwn;
			spawn.max_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].max_obj_on_Spawner;
			spawn.minT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_Change_Spawner;
			spawn.minT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_obj_spwn;
			spawn.min_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].min_obj_on_Spawner;

			level.text = lvl.ToString();
			
			// Clears the field: each tagged object plays the burst child its name selects, lets go
			// of its children so the burst outlives it, and is untagged and destroyed.
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Obj");
			
			foreach(GameObject o in objs) 
			{
				if(o.name == "Circule(Clone)")
				{
					o.transform.FindChild("boomG").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Square(Clone)")
				{
					o.transform.FindChild("boomR").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Triangle(Clone)")
				{
					o.transform.FindChild("boomB").particleSystem.Play();
					o.transform.DetachChildren();					
				} 						
				
				o.tag = "Untagged";
				Destroy(o);		
			}						
			// The marker target returns to 75, and the LevelUp overlay drops to alpha 0.1 while
			// Blink flashes for about 0.6 seconds.
			to.y = 75;
			StartCoroutine(Blink());
			Color fade = LevelUp.color;
			fade.a = 0.1f;
			LevelUp.color = fade;				
			level_up = true;			
		}
		
		// The game ends only when no extra life is stored; otherwise the branch below spends one.
		if(to.y <= -50 && PlayerPrefs.GetInt("ExtraLife") == 0)
		{
			if(!GameOver_bool)
			{
				// The reward equals the levels gained, so losing on level 4 adds 3 to "px_count",
				// the balance Buy spends.
				Reward.text = (lvl - 1).ToString();

				PlayerPrefs.SetInt("px_count",PlayerPrefs.GetInt("px_count") + (lvl-1));
				
				gameObject.audio.clip = GameOver;
				gameObject.audio.Play();
				Camera.main.audio.Stop();
				
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					x.showBanner();
				}
				
				GameOver_bool = true;				
			}
			
			// Runs every frame while to.y stays at -50 or below, reapplying the panels and the
			// final score each time.
			gameObject.GetComponent<UISprite>().enabled = false;
			gameObject.collider.enabled = false;
			Panel.SetActive(true);
			PowersPanel.SetActive(false);			
			scoreLose.text = cur_scr.ToString();
			
			if(!score_on)
			{
				// "_1" holds the best score: the first loss stores the current score, later ones
				// replace it only when beaten, and the label shows the stored value.
				if(!PlayerPrefs.HasKey("_1"))
				{
					PlayerPrefs.SetInt("_1", cur_scr);
					Hscore.text = cur_scr.ToString();
				}
								
				if(PlayerPrefs.HasKey("_1") && cur_scr > PlayerPrefs.GetInt("_1"))
				{
					PlayerPrefs.SetInt("_1", cur_scr);
				}
				Hscore.text = PlayerPrefs.GetInt("_1").ToString();
								
				score_on = true;
			}
					
		}
		
		// ExtraLife acts only while extLife is set, which happens only here.
		if(to.y <= -50 && PlayerPrefs.GetInt("ExtraLife") > 0)
		{
			extLife = true;
			ExtraLife();
		}
	}	
	
	/// <summary>
	/// Spends one extra life: clears the field, puts the target back at 75 and the overlay at alpha
	/// 0.4, then decrements "ExtraLife" and redraws the hearts, so the next frame no longer sees
	/// the loss height.
	/// </summary>
	void ExtraLife()
	{
		if(extLife)
		{
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Obj");
			
			foreach(GameObject o in objs) 
			{
				if(o.name == "Circule(Clone)")
				{
					o.transform.FindChild("boomG").particleSystem.Play();
					o.transform.DetachChildren();						 
				}
				if(o.name == "Square(Clone)")
				{
					o.transform.FindChild("boomR").particleSystem.Play();
					o.transform.DetachChildren();						 
				}
				if(o.name == "Triangle(Clone)")
				{
					o.transform.FindChild("boomB").particleSystem.Play();
					o.transform.DetachChildren();
				} 											
				o.tag = "Untagged";
				Destroy(o);		
			}
			
			to.y = 75;
			
			Color fade = LevelUp.color;
			fade.a = 0.4f;
			LevelUp.color = fade;
			
			PlayerPrefs.SetInt("ExtraLife",PlayerPrefs.GetInt("ExtraLife") - 1);
			ex_l.Upd();
			extLife = false;
		}
	}
	
	/// <summary>
	/// Runs as a coroutine so a matching hit can wait 0.05 seconds before resetting double_hit;
	/// every touch by an object tagged "Obj" raises "total_px_hit".
	/// </summary>
	IEnumerator OnCollisionEnter (Collision hit) 
	{		
		if (hit.gameObject.CompareTag ("Obj"))
		{			
			score.GetComponent<TweenScale>().Toggle();

			PX = PlayerPrefs.GetInt("total_px_hit");
			PX ++;			
			PlayerPrefs.SetInt("total_px_hit",PX);

			// A match compares the object's col string with this player's colour name.
			if(hit.gameObject.GetComponent<Obj>().col == color) 
			{
				double_hit ++;
				
				// A match at level 3 with the multiplier at 2 adds 30 points and raises the target
				// by 36.
				cur_scr += 5 * lvl * PlayerPrefs.GetInt("Multiply");
				
				to.y += 18 * PlayerPrefs.GetInt("Multiply");
								
				Color fade = LevelUp.color;
				
				// Dividing by 2f keeps the maths in floats, so alpha gains twice a_plus at level 1
				// and half of it at level 4.
				fade.a +=  a_plus / (lvl / 2f);
								
				LevelUp.color = fade;				
				
				// The burst matches the player's colour, which equals the object's here; moving it
				// to the object's parent keeps it playing after the object is destroyed.
				if(color == "Red")
				{
					part = hit.gameObject.transform.FindChild("boomR").gameObject;
				}
				if(color == "Green")
				{
					part = hit.gameObject.transform.FindChild("boomG").gameObject;
				}
				if(color == "Blue")
				{
					part = hit.gameObject.transform.FindChild("boomB").gameObject;
				}

				part.transform.parent = hit.gameObject.transform.parent;
				part.particleSystem.Play();	
				part.audio.Play();
			
				// Untagged at once: until the frame ends it is still found, without its burst.
				hit.gameObject.tag = "Untagged";
				Destroy(hit.gameObject);
				
				yield return new WaitForSeconds(0.05f);
				
				double_hit = 0;
			} 
			
			else 
			{
				gameObject.audio.clip = Hit;
				gameObject.audio.Play();
				// Plays the animation three parents up, so this object must sit at least three
				// levels deep.
				gameObject.transform.parent.parent.parent.animation.Play();
				
				GameObject[] objs = GameObject.FindGameObjectsWithTag("Obj");
				
				foreach(GameObject o in objs) 
				{
					if(o.name == "Circule(Clone)")
					{
						o.transform.FindChild("boomG").particleSystem.Play();
						o.transform.DetachChildren();						 
					}
					if(o.name == "Square(Clone)")
					{
						o.transform.FindChild("boomR").particleSystem.Play();
						o.transform.DetachChildren();						 
					}
					if(o.name == "Triangle(Clone)")
					{
						o.transform.FindChild("boomB").particleSystem.Play();
						o.transform.DetachChildren();					
					} 						
					
					o.tag = "Untagged";
					Destroy(o);		
				}
				
				// From 75, one miss leaves the target at -15 and a second reaches -105, below the
				// -50 loss line, unless hits raised it in between.
				to.y -= 90;
						
				// The player takes the colour of the object it missed and recolours its sprite,
				// the marker, the overlay and the particles; the overlay keeps its alpha until the
				// drop below.
				color = hit.gameObject.GetComponent<Obj>().col;	
				
				if(color == "Red") 
				{
					gameObject.GetComponent<UISprite>().color = colors[0];
					CurrentSprite.GetComponent<UISprite>().color = colors[0];
					Color col = LevelUp.color;
					col.r = colors[0].r;
					col.g = colors[0].g;
					col.b = colors[0].b;
					LevelUp.color = col;
					points.startColor = colors[0];
				}
				if(color == "Green") 
				{
					gameObject.GetComponent<UISprite>().color = colors[1];
					CurrentSprite.GetComponent<UISprite>().color = colors[1];
					Color col = LevelUp.color;
					col.r = colors[1].r;
					col.g = colors[1].g;
					col.b = colors[1].b;
					LevelUp.color = col;
					points.startColor = colors[1];
				}
				if(color == "Blue") 
				{
					gameObject.GetComponent<UISprite>().color = colors[2];
					CurrentSprite.GetComponent<UISprite>().color = colors[2];
					Color col = LevelUp.color;
					col.r = colors[2].r;
					col.g = colors[2].g;
					col.b = colors[2].b;
					LevelUp.color = col;
					points.startColor = colors[2];
				}
				
				Color fade = LevelUp.color;
				
				// The alpha drop on a miss is five times the gain a hit brings at the same level.
				fade.a -= a_plus * 5 / (lvl / 2f);
				
				LevelUp.color = fade;				

			}
		}
	}
	
	/// <summary>
	/// ChangeLvl calls this with true; with false, the level steps down only above level 1. A
	/// change reloads the diff row, clears the field and resets to.y to 75, while the overlay alpha
	/// is set to 0.4 on every call.
	/// </summary>
	public void ChangeLevel(bool up)
	{
		if(!up && lvl > 1)
		{
			lvl --;
			
			level.text = lvl.ToString();
			
			spawn.maxT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_Change_Spawner;
			spawn.maxT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_obj_spwn;
			spawn.max_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].max_obj_on_Spawner;
			spawn.minT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_Change_Spawner;
			spawn.minT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_obj_spwn;
			spawn.min_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].min_obj_on_Spawner;
			
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Obj");

			foreach(GameObject o in objs) 
			{

				if(o.name == "Circule(Clone)")
				{
					o.transform.FindChild("boomG").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Square(Clone)")
				{
					o.transform.FindChild("boomR").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Triangle(Clone)")
				{
					o.transform.FindChild("boomB").particleSystem.Play();
					o.transform.DetachChildren();					
				} 						

				o.tag = "Untagged";
				Destroy(o);		
				
			}			
			
			to.y = 75;
		}
		
		if(up)
		{
			lvl ++;

			level.text = lvl.ToString();

			spawn.maxT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_Change_Spawner;
			spawn.maxT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].maxT_obj_spwn;
			spawn.max_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].max_obj_on_Spawner;
			spawn.minT_Change_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_Change_Spawner;
			spawn.minT_obj_spwn = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].minT_obj_spwn;
			spawn.min_obj_on_Spawner = diff[Mathf.Min(lvl, Maxlvl - 1) - 1].min_obj_on_Spawner;

			GameObject[] objs = GameObject.FindGameObjectsWithTag("Obj");
			
			foreach(GameObject o in objs) 
			{
				if(o.name == "Circule(Clone)")
				{
					o.transform.FindChild("boomG").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Square(Clone)")
				{
					o.transform.FindChild("boomR").particleSystem.Play();
					o.transform.DetachChildren();					
				}
				if(o.name == "Triangle(Clone)")
				{
					o.transform.FindChild("boomB").particleSystem.Play();
					o.transform.DetachChildren();					
				} 						

				o.tag = "Untagged";
				Destroy(o);		
				
			}	

			to.y = 75;
		} 
		
		Color fade = LevelUp.color;
		fade.a = 0.4f;
		LevelUp.color = fade; 
	}	
	
	/// <summary>
	/// Flashes the marker and particles through On_Off[0], On_Off[1] and the saved colour four
	/// times at 0.05-second steps, about 0.6 seconds of game time, ending on the saved colour.
	/// </summary>
	IEnumerator Blink()
	{	
		On_Off[2] = CurrentSprite.GetComponent<UISprite>().color;
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[0];
		points.startColor = On_Off[0];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[1];
		points.startColor = On_Off[1];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[2];
		points.startColor = On_Off[2];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[0];
		points.startColor = On_Off[0];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[1];
		points.startColor = On_Off[1];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[2];
		points.startColor = On_Off[2];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[0];
		points.startColor = On_Off[0];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[1];
		points.startColor = On_Off[1];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[2];
		points.startColor = On_Off[2];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[0];
		points.startColor = On_Off[0];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[1];
		points.startColor = On_Off[1];
		yield return new WaitForSeconds(0.05f);
		CurrentSprite.GetComponent<UISprite>().color = On_Off[2];
		points.startColor = On_Off[2];
		
		// Below 190, level_up clears and to.y returns to 75, dropping height gained from hits
		// during the flash.
		if(to.y < 190)
		{
			level_up = false;
			to.y = 75;
			}
	}
	
	/// <summary>
	/// One level's spawner limits: object counts, spawner change times and object spawn times,
	/// copied into spawn on each level change.
	/// </summary>
	[System.Serializable]
	public class  Levels_Difficult{
		public int max_obj_on_Spawner; 
		public int min_obj_on_Spawner; 
		public float minT_Change_Spawner;		 
		public float maxT_Change_Spawner; 
		public float minT_obj_spwn; 
		public float maxT_obj_spwn; 
	} 
	
}
