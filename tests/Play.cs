using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start as a player does, from a fresh engine and its own PlayerPrefs file.</summary>
static class Play
{
	public static string Prefs;

	public static void Start(bool debug = false, string prefs = null)
	{
		LogoMenu.LogoKilled = false;
		GameHandler.CurrentGame = null;
		User.HighScore = 0;
		AdMobUnityPlugin.shown = false;
		Prefs = prefs ?? Path.GetTempFileName();
		Program.Start(debug, Prefs);
	}

	public static string Run(params string[] commands)
	{
		return string.Concat(commands.Select(Program.Run));
	}

	/// <summary>Logo, menu (signed in by itself), Play, and the bird settled in barrel 1.</summary>
	public static void ToGame()
	{
		Run("wait 6.5", "click Play", "wait 1");
	}

	/// <summary>Aims 435 ahead and 150 above the bird, fires, and waits for the landing.</summary>
	public static void Shoot()
	{
		Vector3 at = Bird.transform.position + new Vector3(435, 150, 0) - Camera.main.transform.position;
		Run(FormattableString.Invariant($"press {at.x} {at.y}"), "wait 0.2", "release", "wait 1");
	}

	public static void GameOver()
	{
		Run("wait 6");
	}

	/// <summary>What the commands print: addresses opened, boards and achievements shown.</summary>
	public static string Printed(params string[] commands)
	{
		var output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try {
			Run(commands);
		} finally {
			Console.SetOut(old);
		}
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Bird Bird { get { return Get<Bird>("Bird"); } }
	public static string Score { get { return Get<tk2dTextMesh>("ScoreText").text; } }
	public static PlayGamesPlatform Platform { get { return (PlayGamesPlatform)Social.Active; } }

	public static string Saved { get { return File.ReadAllText(Prefs); } }
}
