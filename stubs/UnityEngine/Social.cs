// Stand-in for the engine's social platform: authenticates the local player, keeps the scores and
// achievement progress reported to it, and prints what its leaderboard and achievements screens show.
using System;
using System.Collections.Generic;
using EngineStandIn;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	internal sealed class LocalUser : ILocalUser
	{
		internal bool signedIn;
		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback(true);
		}
		public bool authenticated { get { return signedIn; } }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// The game only imports this namespace.
	internal static class Namespace { }
}

namespace UnityEngine
{
	public class Social
	{
		internal static SocialPlatforms.LocalUser user = new SocialPlatforms.LocalUser();

		public static SocialPlatforms.ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!Engine.Leaderboards.TryGetValue(board, out best) || score > best) Engine.Leaderboards[board] = score;
			callback(user.signedIn);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			double was;
			if (!Engine.AchievementProgress.TryGetValue(achievement, out was) || progress > was) Engine.AchievementProgress[achievement] = progress;
			callback(user.signedIn);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboards:" + (Engine.Leaderboards.Count == 0 ? " none posted" : ""));
			foreach (KeyValuePair<string, long> board in Engine.Leaderboards) Debug.Log("  " + board.Key + ": " + board.Value);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Achievements:" + (Engine.AchievementProgress.Count == 0 ? " none reported" : ""));
			foreach (KeyValuePair<string, double> a in Engine.AchievementProgress) Debug.Log("  " + a.Key + ": " + a.Value + "%");
		}
	}
}

namespace EngineStandIn
{
	public static partial class Engine
	{
		/// <summary>The best score reported to each leaderboard.</summary>
		public static readonly Dictionary<string, long> Leaderboards = new Dictionary<string, long>();
		/// <summary>The highest progress reported for each achievement.</summary>
		public static readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
	}
}
