/*
 * Plays random clips from SoundClip back to back on one object kept across scenes, applying the
 * saved Volume and Option_Music preferences. Awake starts the first clip and NextTrack, which
 * waits for the clip to end, swaps clips and restarts itself through Repeat; runing guards Repeat,
 * and Check re-applies the music option.
 */
using UnityEngine;
using System.Collections;

public class Music : MonoBehaviour {

	public AudioClip[] SoundClip;
	public AudioClip TempClip;
	private AudioSource SoundSource;
	public bool runing=false;
	
	private void Awake()
	{
		if(PlayerPrefs.HasKey("Volume"))
		{
			AudioListener.volume=PlayerPrefs.GetFloat("Volume");
			NGUITools.soundVolume=PlayerPrefs.GetFloat("Volume");
		}
		
		if(!PlayerPrefs.HasKey("Option_Music"))
		{
			PlayerPrefs.SetInt("Option_Music",1);
		}
		
		GameObject[] mclip=GameObject.FindGameObjectsWithTag("Music");
		foreach(GameObject g in mclip)
		{
			if(g==gameObject)
			{
				// With exactly two Music-tagged objects this one is destroyed; Destroy is
				// deferred, so the rest of Awake still runs.
				if(mclip.Length==2)
				{
					Destroy(gameObject);
				}
			}
		}
		DontDestroyOnLoad(gameObject);

		SoundSource=gameObject.AddComponent<AudioSource>();
		SoundSource.playOnAwake=false;
		SoundSource.rolloffMode=AudioRolloffMode.Logarithmic;
		SoundSource.loop=false;
		SoundSource.volume=0.4f;
		TempClip=SoundClip[Random.Range(0,SoundClip.Length)];
		SoundSource.clip=TempClip;
		SoundSource.Play();

		StartCoroutine("NextTrack");

		if(PlayerPrefs.HasKey("Option_Music"))
		{
			if(PlayerPrefs.GetInt("Option_Music")==0&&audio.isPlaying)
			{
				audio.Pause();
			}
			if(PlayerPrefs.GetInt("Option_Music")==1&&!audio.isPlaying)
			{
				audio.Play();
			}
		}
	
	}

	void Repeat()
	{
		if(runing==false)
		{
			StartCoroutine("NextTrack");
		}
	}

	IEnumerator NextTrack () {
	
	if(audio.isPlaying&&PlayerPrefs.GetInt("Option_Music")==1)
	{ 
	
	runing=true;
	// Waits for the remaining time of the current clip, e.g. a 120 s clip at 30 s waits 90 s.
	yield return new WaitForSeconds((TempClip.length-audio.time));


	AudioClip nextClip=SoundClip[Random.Range(0,SoundClip.Length)];
	// If the draw repeats the current clip, one more draw is made, and that one may still return
	// the same clip.
	if(nextClip==TempClip)
	{
	  TempClip=SoundClip[Random.Range(0,SoundClip.Length)];
	  audio.clip=TempClip;
	}
	else
	{
		TempClip=nextClip;
		audio.clip=TempClip;
	}

	audio.Play();
	
	runing=false;
	Repeat();
	}
	
	if(!audio.isPlaying)
	{
		Repeat();
	}
	
	}


	public void Check()
	{
	if(PlayerPrefs.GetInt("Option_Music")==0)
	{
	  if(audio.isPlaying)
	  {
		audio.Pause();
	  }
	
	  if(runing==true)
	  {
		// Stopping by name works because NextTrack is always started with its string name.
		StopCoroutine("NextTrack");
	  }
	}

    if(PlayerPrefs.GetInt("Option_Music")==1)
	{
	  if(!audio.isPlaying)
	  {
		audio.Play();
	  }
	  runing=false;
	  Repeat();
	}
	}
}
