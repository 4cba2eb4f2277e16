// Stand-in for the Unity engine's host loop and services: fixed 0.02 s frames, messages, levels,
// physics, input, screen, PlayerPrefs kept in a text file, the player log and the Social API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>The host's part: the scene, the frame loop and level loading. The start sets Build.</summary>
	public static class Engine
	{
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Builds level n into the scene: what Unity's scene files would hold.</summary>
		public static Action<int> Build;
		public static bool quit;
		internal static readonly List<GameObject> dying = new List<GameObject>();
		internal static int? pendingLevel;
		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>A fresh engine with its own PlayerPrefs file.</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			dying.Clear();
			later.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Input.mouseHeld = false;
			Input.EndFrame();
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Social.Active = null;
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Destroys every scene object not kept, builds level n, wakes it and sends
		/// OnLevelWasLoaded(n) to every behaviour.</summary>
		public static void Load(int n)
		{
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.kept)
					Remove(o);
			var old = new HashSet<GameObject>(objects);
			Application.loadedLevel = n;
			Build(n);
			foreach (GameObject o in objects.ToArray())
				if (!old.Contains(o))
					Send(o, "Awake");
			Broadcast("OnLevelWasLoaded", n);
		}

		/// <summary>One frame: due callbacks, Start for new behaviours, one physics step, Update,
		/// pending destroys, then a pending LoadLevel. Start comes before the physics step, as in
		/// Unity, so a body that starts inside a trigger meets started scripts.</summary>
		public static void Frame()
		{
			foreach (var call in later.ToArray()) {
				if (Time.time >= call.Key) {
					later.Remove(call);
					call.Value();
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (GameObject o in dying)
				Remove(o);
			dying.Clear();
			if (pendingLevel != null) {
				int n = pendingLevel.Value;
				pendingLevel = null;
				Load(n);
			}
			Input.EndFrame();
			Time.time += Time.deltaTime;
		}

		/// <summary>Runs an outside service's answer once the given seconds have passed.</summary>
		public static void After(float seconds, Action action)
		{
			later.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
		}

		/// <summary>Keeps an object and its children outside the scene, as a prefab.</summary>
		public static GameObject Prefab(GameObject o)
		{
			objects.Remove(o);
			foreach (Transform child in o.transform.children)
				Prefab(child.gameObject);
			return o;
		}

		internal static void Remove(GameObject o)
		{
			if (o.transform.parent != null)
				o.transform.parent.children.Remove(o.transform);
			Prefab(o);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (GameObject o in objects.ToArray())
				Send(o, message, args);
		}

		/// <summary>Sends a message to the object's behaviours; private methods receive it too.</summary>
		public static void Send(GameObject o, string message, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				Call(b, message, args);
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			string key = b.GetType().FullName + "." + message;
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = b.GetType().GetMethod(message, Members);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	/// <summary>The start sets the pointer and keys; Down and Up hold for the first frame after a change.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool escapeDown;
		static bool wasHeld;
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapeDown; }
		internal static void EndFrame() { wasHeld = mouseHeld; escapeDown = false; }
	}

	public enum KeyCode { Escape }
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int n) { Engine.pendingLevel = n; }
		public static void Quit() { Engine.quit = true; }
		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class Physics
	{
		public static Vector3 gravity;

		/// <summary>Moves every body that is not kinematic by gravity, drag and force, then sends
		/// OnTriggerEnter once to a body whose collider starts to overlap a trigger.</summary>
		internal static void Step()
		{
			var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
			var triggers = live.Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.isTrigger).ToList();
			foreach (GameObject o in live) {
				Rigidbody body = o.GetComponent<Rigidbody>();
				Collider own = o.GetComponent<Collider>();
				if (body == null || own == null)
					continue;
				if (!body.isKinematic) {
					body.velocity = (body.velocity + (body.force + gravity) * Time.deltaTime) * (1 - body.drag * Time.deltaTime);
					o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
				}
				body.force = Vector3.zero;
				foreach (Collider t in triggers) {
					if ((t.transform.position - o.transform.position).magnitude >= t.radius + own.radius)
						body.inside.Remove(t);
					else if (body.inside.Add(t))
						Engine.Send(o, "OnTriggerEnter", t);
				}
			}
		}
	}

	/// <summary>Strings kept in a text file, one "key TAB value" a line, read on first use and written by Save.
	/// The file is PLAYERPREFS_FILE, else PlayerPrefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
		static Dictionary<string, string> data;

		static Dictionary<string, string> Data {
			get {
				return data ?? (data = File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>());
			}
		}

		public static string GetString(string key) { return Data.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { Data[key] = value; }
		public static void Save() { File.WriteAllLines(path, Data.Select(p => p.Key + "\t" + p.Value)); }
		internal static void Open(string file) { path = file ?? path; data = null; }
	}

	public class PlayerPrefsException : Exception
	{
	}

	/// <summary>The player log: standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	/// <summary>Delegates to the active platform, which a plug-in sets.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
