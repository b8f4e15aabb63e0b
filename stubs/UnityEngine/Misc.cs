// Stand-in for the Unity engine (UnityEngine): the animator with clip events, sound, particles,
// text meshes, the camera, OnGUI drawing, time, input, screen, application, player prefs, the debug
// log and the social leaderboard. Textures and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		List<(string parameter, float length, (float time, string method)[] events)> clips = new List<(string, float, (float, string)[])>();
		[NonSerialized] Dictionary<string, float> played = new Dictionary<string, float>();

		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
		public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0;
		public void SetFloat(string name, float value) => values[name] = value;
		public int GetInteger(string name) => (int)GetFloat(name);
		public void SetInteger(string name, int value) => values[name] = value;

		/// <summary>
		/// Not a Unity call: the host attaches a clip to a bool parameter. While the bool is true
		/// the clip plays, looping at its length, and calls its events by name at their times.
		/// </summary>
		public void AddClip(string parameter, float length, params (float time, string method)[] events) => clips.Add((parameter, length, events));

		internal void Advance(float dt)
		{
			foreach (var clip in clips)
			{
				if (!GetBool(clip.parameter))
				{
					played[clip.parameter] = 0;
					continue;
				}
				played.TryGetValue(clip.parameter, out float from);
				float to = from + dt;
				foreach (var e in clip.events)
					if (e.time > from && e.time <= to && GetBool(clip.parameter)) gameObject.SendMessage(e.method);
				played[clip.parameter] = to >= clip.length ? to - clip.length : to;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>No sound device: playing a clip makes no sound.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public void Stop() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	/// <summary>No renderer: effects draw nothing.</summary>
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter }
	public class GUIStyleState
	{
		public Color textColor;
	}
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
	}

	/// <summary>Records what OnGUI draws in Engine.Gui; a button is pressed by the host's click.</summary>
	public static class GUI
	{
		static GUISkin current = new GUISkin();
		public static GUISkin skin { get => current; set => current = value ?? new GUISkin(); }
		public static void DrawTexture(Rect position, Texture image) => Engine.Gui.Add("texture " + image?.name + " " + position);
		public static void Label(Rect position, string text) => Label(position, text, skin.label);
		public static void Label(Rect position, string text, GUIStyle style) => Engine.Gui.Add(style.name + " \"" + text + "\" " + position);
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Gui.Add("button " + style.name + " " + position);
			if (!(Engine.click is Vector2 p) || !position.Contains(p)) return false;
			Engine.click = null;
			return true;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { None, Escape }
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static bool lockCursor;
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }
	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
		public static void LoadLevel(string name) => Engine.LoadScene(name);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>The leaderboard service: keeps the reported scores and logs them when shown.</summary>
	public static class Social
	{
		internal static Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board)) scores[board] = new List<long>();
			scores[board].Add(score);
			callback?.Invoke(true);
		}
		public static void ShowLeaderboardUI() => Debug.Log("Leaderboard: " + (scores.Count == 0 ? "no scores"
			: string.Join("; ", scores.Select(s => s.Key + " " + string.Join(", ", s.Value.OrderByDescending(v => v))))));
	}
}
