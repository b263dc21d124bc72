// The host side of the engine stand-in (not Unity API): the program that plays the engine's part
// runs frames, registers the scene builders that Application.LoadLevel runs, sets the input state
// and platform, and reads what was played, opened and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public string method; public double due; public float repeat; }

		class Level { public int index; public string name; public Action build; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Level> levels = new List<Level>();
		static readonly List<(AsyncOperation op, Level level, double due)> loads = new List<(AsyncOperation, Level, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static double time;
		internal static int frameCount;
		internal static bool inFrame, inEndOfFrame;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

		/// <summary>Where Application.persistentDataPath and PlayerPrefs live: $UNITY_PERSISTENT_DATA_PATH, or a folder in the user's data.</summary>
		public static string DataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CarGame");

		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;

		/// <summary>How long an asynchronous level load takes in game seconds, as a big scene would; 0 ends it at the next frame.</summary>
		public static float LoadSeconds;

		/// <summary>Where Debug output goes; nowhere unless the host sets it.</summary>
		public static TextWriter Log = TextWriter.Null;

		/// <summary>Exceptions thrown by a message the engine sent; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Clips played through PlayOneShot and PlayClipAtPoint, in order.</summary>
		public static readonly List<AudioClip> Played = new List<AudioClip>();

		/// <summary>Links opened through Application.OpenURL, in order.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		public static int LoadedLevel { get; private set; }
		public static string LoadedLevelName { get; private set; } = "";

		public static void AddLevel(int index, string name, Action build)
		{
			levels.RemoveAll(l => l.index == index || l.name == name);
			levels.Add(new Level { index = index, name = name, build = build });
		}

		/// <summary>Marks an object as an asset: outside the scene, never updated, only instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			var before = ActiveStates(go);
			go.transform.root.gameObject.m_Prefab = true;
			ApplyActiveChanges(before);
			return go;
		}

		/// <summary>Holds a button or key down from the next frame on; GetButtonDown answers true for that frame.</summary>
		public static void Press(string name) { if (held.Add(name)) down.Add(name); }
		public static void Press(KeyCode key) { Press(key.ToString()); }
		public static void Release(string name) { held.Remove(name); down.Remove(name); }
		public static void Release(KeyCode key) { Release(key.ToString()); }

		/// <summary>Holds an input axis, such as a stick, at a value until it is set again.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>Destroys every object and clears time, input, levels and records: a fresh engine.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			objects.Clear(); behaviours.Clear(); destroys.Clear(); levels.Clear(); loads.Clear();
			time = 0; frameCount = 0; inFrame = inEndOfFrame = false;
			Time.timeScale = 1f; Time.deltaTime = Time.fixedDeltaTime = 0.02f;
			axes.Clear(); held.Clear(); down.Clear();
			Exceptions.Clear(); Played.Clear(); OpenedUrls.Clear();
			LoadedLevel = 0; LoadedLevelName = ""; LoadSeconds = 0;
			PlayerPrefs.Reload();
			Social.Active = null;
		}

		/// <summary>Runs frames of dt seconds each.</summary>
		public static void Frames(int count, float dt = 0.02f)
		{
			for (int i = 0; i < count; i++) Frame(dt);
		}

		/// <summary>One frame: due asynchronous loads, new behaviours' Start, FixedUpdate, Update, due invokes and
		/// coroutines, LateUpdate, end-of-frame coroutines, then pending destroys.</summary>
		public static void Frame(float dt = 0.02f)
		{
			frameCount++;
			inFrame = true;
			Time.deltaTime = Time.fixedDeltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			foreach (var load in loads.ToArray())
				if (load.due <= time + 1e-6) { loads.Remove(load); Load(load.level); load.op.isDone = true; }
			foreach (MonoBehaviour b in behaviours.ToArray()) EnsureStarted(b);
			Phase("FixedUpdate");
			Phase("Update");
			foreach (MonoBehaviour b in behaviours.ToArray())
				foreach (Invocation inv in b.m_Invokes.ToArray())
				{
					if (inv.due > time + 1e-6 || b.m_Destroyed || !b.m_Invokes.Contains(inv)) continue;
					if (inv.repeat < 0) b.m_Invokes.Remove(inv); else inv.due += inv.repeat;
					Call(b, inv.method);
				}
			Resume(false);
			Phase("LateUpdate");
			inEndOfFrame = true;
			Resume(true);
			inEndOfFrame = false;
			foreach (var d in destroys.ToArray())
				if (d.Value <= time + 1e-6) { destroys.Remove(d); Object.DestroyImmediate(d.Key); }
			down.Clear();
			inFrame = false;
		}

		static void Phase(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.isActiveAndEnabled) { EnsureStarted(b); if (b.isActiveAndEnabled) Send(b, message); }
		}

		static void EnsureStarted(MonoBehaviour b)
		{
			if (b.m_Started || !b.isActiveAndEnabled) return;
			b.m_Started = true;
			Send(b, "Start");
		}

		static void Resume(bool endOfFrame)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				foreach (Coroutine co in b.m_Coroutines.ToArray())
					if (!b.m_Destroyed && co.Ready(endOfFrame)) co.Step();
				b.m_Coroutines.RemoveAll(c => c.done);
			}
		}

		internal static IEnumerable<GameObject> Scene() { return objects; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Unregister(GameObject go)
		{
			objects.Remove(go);
			destroys.RemoveAll(d => ReferenceEquals(d.Key, go));
		}

		internal static void Added(Behaviour b)
		{
			if (b is MonoBehaviour mb) behaviours.Add(mb);
			if (!b.gameObject.activeInHierarchy) return;
			b.m_Awoken = true;
			Send(b, "Awake");
			if (b.isActiveAndEnabled) Send(b, "OnEnable");
		}

		internal static void Removed(Behaviour b)
		{
			if (!(b is MonoBehaviour mb)) return;
			behaviours.Remove(mb);
			mb.m_Invokes.Clear();
			mb.StopAllCoroutines();
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, double>(obj, time + t)); }

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			var states = new List<KeyValuePair<GameObject, bool>>();
			void Walk(GameObject go)
			{
				states.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
				foreach (Transform child in go.transform.m_Children) Walk(child.gameObject);
			}
			Walk(root);
			return states;
		}

		// Sends Awake, OnEnable and OnDisable to the objects whose activeInHierarchy changed.
		internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var state in before)
			{
				GameObject go = state.Key;
				if (go.m_Destroyed || go.activeInHierarchy == state.Value) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Behaviour b) || b.m_Destroyed) continue;
					if (state.Value)
					{
						if (b.m_Awoken && b.m_Enabled) Send(b, "OnDisable");
						(b as MonoBehaviour)?.StopAllCoroutines();
					}
					else if (go.activeInHierarchy)
					{
						if (!b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
						if (b.isActiveAndEnabled) Send(b, "OnEnable");
					}
				}
			}
		}

		internal static MethodInfo Find(Type type, string name, bool withArgument)
		{
			if (methods.TryGetValue((type, name + withArgument), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return methods[(type, name + withArgument)] = found;
		}

		/// <summary>Calls a method by name, as Invoke and messages do, and gives back what it returned.</summary>
		internal static object Call(Behaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name, arg != null);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		/// <summary>Sends an engine message: a method that returns IEnumerator runs as a coroutine.</summary>
		internal static void Send(Behaviour b, string name, object arg = null)
		{
			object result = Call(b, name, arg);
			if (result is IEnumerator routine && b is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void LoadLevel(object key, AsyncOperation async = null)
		{
			Level level = levels.FirstOrDefault(l => key is int i ? l.index == i : l.name == (string)key);
			if (level == null) { Debug.LogError("Level '" + key + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (async != null) loads.Add((async, level, time + LoadSeconds));
			else Load(level);
		}

		static void Load(Level level)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_Persistent && !go.m_Prefab) go.DestroyNow();
			LoadedLevel = level.index;
			LoadedLevelName = level.name;
			level.build();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnLevelWasLoaded", level.index);
		}
	}
}
