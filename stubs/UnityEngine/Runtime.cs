// Stand-in for UnityEngine's runtime services (Input, Screen, Application, PlayerPrefs, Resources,
// assets and attributes): plain code, not Unity's. The host sets what a device would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum SystemLanguage { English, German }
	public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];

		public static Vector3 mousePosition;
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		/// <summary>
		/// Always 0 here, and the axis name is ignored; Unity reads the configured input axis and
		/// reports an error for a name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }

		/// <summary>Host side: a key released during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		/// <summary>Host side: the pointer at a screen position, pressed or not, for the next frame.</summary>
		public static void Pointer(Vector3 position, bool pressed)
		{
			mousePosition = position;
			if (pressed && !held[0]) down[0] = true;
			if (!pressed && held[0]) up[0] = true;
			held[0] = pressed;
		}

		internal static void EndFrame()
		{
			keysUp.Clear();
			down[0] = up[0] = false;
		}

		internal static void Reset()
		{
			EndFrame();
			held[0] = false;
			mousePosition = Vector3.zero;
			gyro = new Gyroscope();
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Application
	{
		/// <summary>The host may set it; by default the machine's culture decides.</summary>
		public static SystemLanguage? language;
		public static bool quitRequested { get; private set; }
		public static readonly List<string> openedUrls = new List<string>();

		public static SystemLanguage systemLanguage
		{
			get
			{
				if (language.HasValue) return language.Value;
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? SystemLanguage.German : SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		internal static void Reset()
		{
			quitRequested = false;
			openedUrls.Clear();
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing, so the values last only for the run; in Unity Save flushes the
		/// preferences to persistent storage.
		/// </summary>
		public static void Save() { }
	}

	/// <summary>Holds what the host registered under a path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public override string ToString() { return text; }
	}

	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { }
}
