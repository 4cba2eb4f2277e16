// The start: does the host's part that Unity would. It builds the levels, runs the engine stand-in's
// frames and feeds it the commands typed on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The loop ends at the end of input or once Application.Quit sets Engine.quit; stubs print
	/// straight to the console, while command output is written as each Run returns.
	/// </summary>
	static void Main(string[] args)
	{
		Start(args.Contains("--debug"), null);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	/// <summary>A fresh engine at level 0; prefsFile null keeps PlayerPrefs' own file.</summary>
	public static void Start(bool debug, string prefsFile)
	{
		// Reset comes first because it clears the scene and reopens PlayerPrefs, and Load(0) calls
		// Build, so Build must be set before it.
		Engine.Reset(prefsFile);
		Levels.Debug = debug;
		Engine.Build = Levels.Build;
		Engine.Load(0);
	}

	/// <summary>Runs one command; returns what it prints.</summary>
	public static string Run(string line)
	{
		// Empty entries are dropped, so "  wait   1" gives ["wait", "1"] and a blank line gives no
		// words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Find returns only active scene objects, so an inactive or prefab object reports "no
		// object".
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w.Length == 0 ? "" : w[0]) {
		case "":
			return "";
		case "wait":
			// Seconds become frames at 0.02 s each, so "wait 1" runs 50 frames and "wait 0.01"
			// rounds to 0; the loop stops early once the game quits.
			for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			return "";
		case "press":
			Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
			// GetMouseButtonDown is true only in the next frame, because EndFrame then copies
			// mouseHeld into wasHeld.
			Input.mouseHeld = true;
			return "";
		case "release":
			Input.mouseHeld = false;
			return "";
		case "key":
			// Only "escape" sets the key, and EndFrame clears it after one frame.
			Input.escapeDown = w[1] == "escape";
			return "";
		case "click":
			if (target == null)
				return "no object " + w[1] + "\n";
			Engine.Send(target, "OnClick");
			return "";
		case "slide":
			UIProgressBar bar = target == null ? null : target.GetComponent<UIProgressBar>();
			if (bar == null)
				return "no slider " + w[1] + "\n";
			bar.value = Number(w[2]);
			// Setting value does not call onChange, so the command calls it to act like a user's
			// slide; values outside 0..1 are clamped first.
			bar.onChange();
			return "";
		case "pause":
		case "resume":
			Engine.Broadcast("OnApplicationPause", w[0] == "pause");
			return "";
		case "show":
			return Show();
		default:
			return "unknown command: " + line + "\n";
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>What the screen shows: the level, visible texts, buttons, toggles, tweens, the bird,
	/// the barrels and the camera.</summary>
	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine("level " + Application.loadedLevel + ", " + Screen.orientation + (AdMobUnityPlugin.shown ? ", ad banner shown" : ""));
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var label = o.GetComponent<UILabel>();
			var mesh = o.GetComponent<tk2dTextMesh>();
			var button = o.GetComponent<UIButton>();
			var toggle = o.GetComponent<UIToggle>();
			var tween = o.GetComponent<UITweener>();
			var barrel = o.GetComponent<Barrel>();
			if (label != null)
				s.AppendLine("text " + o.name + ": " + label.text);
			if (mesh != null && o.renderer.enabled)
				s.AppendLine("text " + o.name + ": " + mesh.text.Replace("\n", " | "));
			if (button != null)
				s.AppendLine("button " + o.name + (button.isEnabled ? "" : " (disabled)") + (button.normalSprite == null ? "" : " sprite " + button.normalSprite));
			if (toggle != null)
				s.AppendLine("toggle " + o.name + ": " + (toggle.value ? "on" : "off"));
			if (o.GetComponent<tk2dSprite>() != null && o.renderer.enabled)
				s.AppendLine("sprite " + o.name);
			if (tween != null)
				s.AppendLine("tween " + o.name + ": " + (tween.tweenFactor == 1 ? "in" : tween.tweenFactor == 0 ? "out" : tween.tweenFactor.ToString("F2", CultureInfo.InvariantCulture)));
			if (o.GetComponent<Bird>() != null)
				s.AppendLine("bird " + o.transform.position + (o.transform.parent != null ? " in barrel " + o.transform.parent.GetComponent<Barrel>().Number : ""));
			if (barrel != null)
				s.AppendLine("barrel " + barrel.Number + " " + o.transform.position + " angle " + Angle(o.transform.rotation).ToString("F0", CultureInfo.InvariantCulture) + (barrel.Move ? " moving" : ""));
			if (o.tag == "MainCamera")
				s.AppendLine("camera " + o.transform.position);
		}
		return s.ToString();
	}

	static double Angle(Quaternion q)
	{
		// Gives the angle in degrees for a rotation about z only: 90 degrees gives z = w = 0.7071,
		// and 2 × atan2 = 2 × 45 = 90.
		return 2 * Math.Atan2(q.z, q.w) * 180 / Math.PI;
	}
}
