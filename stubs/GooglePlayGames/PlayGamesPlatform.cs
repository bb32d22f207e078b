// Stand-in for the Google Play Games plug-in, a sign-in service that cannot be reached here: it
// signs in locally (a silent sign-in only after an earlier sign-in in this run), keeps reported
// progress, steps and scores in memory, and prints the leaderboard it is asked to show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled { get; set; }

		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		bool signedIn, signedInBefore;

		public static PlayGamesPlatform Instance { get { return Social.Active as PlayGamesPlatform; } }

		public static void Activate()
		{
			if (Instance == null)
				Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser { get { return this; } }

		public bool authenticated { get { return signedIn; } }

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			signedIn = !silent || signedInBefore;
			signedInBefore |= signedIn;
			callback(signedIn);
		}

		public void Authenticate(Action<bool> callback)
		{
			Authenticate(callback, false);
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (signedIn)
				progress[achievementID] = value;
			callback(signedIn);
		}

		public void IncrementAchievement(string achievementID, int stepsToAdd, Action<bool> callback)
		{
			if (signedIn)
				steps[achievementID] = (steps.ContainsKey(achievementID) ? steps[achievementID] : 0) + stepsToAdd;
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
			{
				if (!scores.ContainsKey(board))
					scores[board] = new List<long>();
				scores[board].Add(score);
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("Leaderboard " + board + ": " + (scores.ContainsKey(board) ? string.Join(", ", scores[board]) : "no scores"));
		}
	}
}
