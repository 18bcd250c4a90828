// Stand-in for the Unity 4 engine's value types, services and built-in components (UnityEngine),
// with the members the game's scripts call. Sound, particles, animation and physics only keep
// their state: nothing is heard, drawn or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>From a toward b by t, which is held to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}

		public override string ToString()
		{
			// Drops trailing zeros, so (1, 2, 0) prints where Unity's one-decimal format prints
			// (1.0, 2.0, 0.0).
			return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + z.ToString("0.#") + ")";
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			// Prints up to two decimals without trailing zeros, unlike Unity, which prints three
			// fixed decimals (1.000).
			return "RGBA(" + r.ToString("0.##") + ", " + g.ToString("0.##") + ", " + b.ToString("0.##") + ", " + a.ToString("0.##") + ")";
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		/// <summary>min when value is below min, else max when it is above max, else value.</summary>
		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		/// <summary>
		/// Write-only here, unlike Unity 4's seed, which can also be read.
		/// </summary>
		public static int seed
		{
			set { source = new System.Random(value); }
		}

		/// <summary>From min up to max, max left out; toward max when max is below min.</summary>
		public static int Range(int min, int max)
		{
			return min + (int)(source.NextDouble() * (max - min));
		}

		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		internal static float time;
		internal static float realtime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Saved settings, kept in memory; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The fingers on the screen this frame, set by the host.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Plays its clip from the start, in real time, until Pause, Stop or the clip's end.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startedAt;
		float pausedAt;

		public float time
		{
			get { return playing ? Mathf.Clamp(Time.realtime - startedAt, 0f, clip.length) : pausedAt; }
		}

		public bool isPlaying
		{
			// Ignores loop, so a looping clip stops counting as playing after clip.length, unlike
			// Unity, where it keeps playing.
			get { return playing && clip != null && Time.realtime - startedAt < clip.length; }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtime;
		}

		public void Pause()
		{
			pausedAt = time;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			pausedAt = 0;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force)
		{
			// Adds the force straight to velocity, ignoring mass and frame time, unlike Unity's
			// default force mode, which applies it over time and divides by mass.
			velocity = velocity + force;
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
