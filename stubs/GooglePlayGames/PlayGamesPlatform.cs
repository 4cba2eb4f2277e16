// Stand-in for the Google Play Games plug-in: no service is reached. Sign-in answers true after half
// a second; while signed in it keeps posted scores per board and achievement progress and increments,
// signed out it keeps nothing and answers false.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		bool signedIn;

		/// <summary>Makes this platform the one Social delegates to.</summary>
		public static void Activate() { Social.Active = new PlayGamesPlatform(); }

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			Engine.After(0.5f, () => {
				signedIn = true;
				Console.WriteLine("play games: signed in");
				callback(true);
			});
		}

		public void SignOut()
		{
			signedIn = false;
			Console.WriteLine("play games: signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn) {
				if (!scores.ContainsKey(board))
					scores[board] = new List<long>();
				scores[board].Add(score);
			}
			callback(signedIn);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (signedIn)
				achievements[id] = progress;
			callback(signedIn);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			if (signedIn)
				achievements[id] = (achievements.TryGetValue(id, out double v) ? v : 0) + steps;
			callback(signedIn);
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("leaderboard " + board + ": " + (scores.ContainsKey(board) ? string.Join(", ", scores[board]) : "no scores"));
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("achievements: " + string.Join(", ", achievements.Select(p => p.Key + " " + p.Value)));
		}
	}
}
