// Stand-in for the Google Play Games plug-in: a local player signs in; scores and achievements are kept and printed by the UIs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		/// <summary>Set only by a test: sign-in then fails.</summary>
		public static bool SignInFails;

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();

		readonly Dictionary<string, string> scores = new Dictionary<string, string> ();
		readonly Dictionary<string, string> achievements = new Dictionary<string, string> ();

		public static void Activate () => Social.Active = Instance;

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = !SignInFails;
			callback (authenticated);
		}

		public void SignOut () => authenticated = false;

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			achievements [achievementID] = progress + "%";
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			scores [board] = score.ToString ();
			callback (true);
		}

		public void ShowAchievementsUI () => Console.WriteLine ("achievements" + List (achievements));
		public void ShowLeaderboardUI () => Console.WriteLine ("leaderboard" + List (scores));

		static string List (Dictionary<string, string> reported) => string.Concat (reported.Select (p => " " + p.Key + " " + p.Value));
	}
}
