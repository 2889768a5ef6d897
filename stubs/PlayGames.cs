// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): one local
// player who signs in unless the host has set PlayerDeclinesSignIn; the scores and achievement
// progress reported are kept per board and read back as reported, best (lowest time) first.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public sealed class PlayGamesClientConfiguration
	{
		public sealed class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		sealed class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public int rank { get; set; }
		}

		static PlayGamesPlatform instance;

		/// <summary>
		/// Host setting: the player turns the sign-in down.
		/// </summary>
		public static bool PlayerDeclinesSignIn { get; set; }

		bool signedIn;
		readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null)
				instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		internal static void ResetState()
		{
			PlayerDeclinesSignIn = false;
			if (instance != null)
			{
				instance.signedIn = false;
				instance.boards.Clear();
				instance.achievements.Clear();
			}
		}

		public ILocalUser localUser { get { return this; } }
		public string id { get { return "local-player"; } }
		public string userName { get { return "Player"; } }
		public Texture2D image { get { return null; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = !PlayerDeclinesSignIn;
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn)
				achievements[achievementID] = Math.Max(progress, achievements.TryGetValue(achievementID, out double old) ? old : 0);
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
			{
				if (!boards.ContainsKey(board))
					boards[board] = new Dictionary<string, long>();
				if (!boards[board].TryGetValue(id, out long best) || score < best)
					boards[board][id] = score;
			}
			callback(signedIn);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			List<IScore> scores = new List<IScore>();
			if (signedIn && boards.TryGetValue(leaderboardID, out Dictionary<string, long> board))
				foreach (KeyValuePair<string, long> entry in board.OrderBy(e => e.Value))
					scores.Add(new Score { userID = entry.Key, value = entry.Value, rank = scores.Count + 1 });
			callback(scores.ToArray());
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			// Only the local player's id yields a profile; every other id is dropped. The real
			// plug-in loads profiles for any player id.
			callback(userIDs.Where(u => u == id).Select(u => (IUserProfile)this).ToArray());
		}

		public void ShowAchievementsUI()
		{
			// Progress is printed to the console rather than shown in the plug-in's native
			// achievements screen. ShowLeaderboardUI does the same with the boards.
			foreach (KeyValuePair<string, double> achievement in achievements)
				Console.WriteLine("Achievement " + achievement.Key + ": " + achievement.Value + "%");
		}

		public void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, Dictionary<string, long>> board in boards)
				foreach (KeyValuePair<string, long> entry in board.Value)
					Console.WriteLine("Leaderboard " + board.Key + ": " + entry.Key + " " + entry.Value);
		}
	}
}
