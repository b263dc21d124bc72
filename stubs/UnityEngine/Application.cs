// Stand-in for the Unity engine's application services: level loading through the host's scene
// builders, platform, time, input state set by the host, PlayerPrefs kept in a file in the data
// folder, Debug output, the script attributes and UnityEvent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20 }

	public enum KeyCode { Space = 32, Z = 122, JoystickButton0 = 330, JoystickButton2 = 332 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.WP8Player; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
		public static int loadedLevel { get { return Host.LoadedLevel; } }
		public static string loadedLevelName { get { return Host.LoadedLevelName; } }

		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Host.LoadLevel(index, op);
			return op;
		}

		/// <summary>
		/// Only records the URL in Host.OpenedUrls, where Unity opens it, for example in a browser.
		/// </summary>
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)Host.time; } }
		public static int frameCount { get { return Host.frameCount; } }
	}

	public static class Input
	{
		/// <summary>
		/// An axis the host never set gives 0 here, where Unity throws an ArgumentException for an
		/// axis not in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return Host.held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return Host.down.Contains(buttonName); }
		/// <summary>
		/// A key reads as the button named after its KeyCode, such as "Space", where Unity keeps
		/// keys apart from virtual buttons.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static bool anyKeyDown { get { return Host.down.Count > 0; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		/// <summary>
		/// Writes the file on every set, where Unity holds changes in memory until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.WriteLine(message); }
		public static void LogWarning(object message) { Host.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Host.Log.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}
