// Daily check and spinner, missions, achievements, leaderboards, extras, the windows nothing opens,
// and analytics (jobs J9-J15, J26-J28).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EngineStandIn;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class RewardTests
{
	static readonly int Today = DateTime.Today.DayOfYear;

	// A save whose daily check already ran today: no new mission, no spin reset.
	static string[] SameDay(params string[] save) { return save.Concat(new[] { "int lastDailyDay=" + Today, "int MissionLastDayPlayed=" + Today }).ToArray(); }

	// A save last played the day before.
	static string[] Yesterday(params string[] save) { return save.Concat(new[] { "int lastDailyDay=" + (Today - 1), "int MissionLastDayPlayed=" + (Today - 1) }).ToArray(); }

	static string Text(string key) { return LanguageManager.Instance.GetTextValue(key); }

	static Control Drawn(string text) { return Engine.Screen.First(c => c.Text == text); }

	// The start screen's Missions panel is a box with an invisible button over it.
	static void OpenMissions()
	{
		Engine.Click(Drawn("Missions").Rect.center.x, Drawn("Missions").Rect.center.y);
		Engine.Frames(2);
	}

	static void OpenSpinner()
	{
		OpenMissions();
		Play.Press("REWARD SPINNER");
	}

	static void SpinToTheEnd()
	{
		Play.Press("SPIN WHEEL");
		Engine.Frames(300);
	}

	// From the start screen into the run (Boosts, Done, past the first-run tutorial); after what
	// happens in the run the player dies, skips the revive and the results slide in.
	static void RunAndDie(Action inRun = null)
	{
		Play.Press("StartAndStore[2]");
		Play.Press("Results[1]");
		Engine.Frames(2);
		Play.Key("Return");
		if (inRun != null) inRun();
		PlayerControl.main.Death("Spike");
		Engine.Frames(3);
		Play.Press("Skip");
		Engine.Frames(90);
	}

	static bool ShowsPopup(string text) { return Engine.Screen.Any(c => c.Text == text && c.Style == "Achievements.label"); }

	// ---- J9 daily check ----

	[Fact]
	public void OnAMonthsLastDayTheNextMissionStartsTheFirstOfTheNextMonth()
	{
		Play.Start(SameDay());
		MissionController.main.lastDayPlayed = 30;
		MissionController.main.setNewDailyDay(31, new DateTime(2025, 1, 31, 15, 0, 0));
		Assert.Equal(new DateTime(2025, 2, 1), MissionController.main.MissionStart);
		Assert.Equal(31, MissionController.main.lastDayPlayed);
		Assert.True(Play.Logged("missionStart"));
		Play.NoErrors();
	}

	// ---- J10 daily spinner ----

	static int Wealth()
	{
		GameController g = GameController.main;
		CustomizeController c = CustomizeController.main;
		return g.totalDreams + g.totalGems + g.armour1.count + g.armour2.count + g.magnet.count + g.distance1.count + g.distance2.count
			+ c.hats.Concat(c.armings).Concat(c.leggings).Concat(c.swords).Count(i => i.unlocked) + c.skins.Sum(s => s.skins.Count(i => i.unlocked));
	}

	// ---- J11 missions screen ----

	// ---- J12 achievements screen ----

	[Fact]
	public void RocketMasterNamesItsOwnPrize()
	{
		Play.Start();
		Play.Press("Awards");
		Assert.True(Play.Shows(Text("Word.Reward") + ": " + Text("Achievement.A14Prize")));
		Play.NoErrors();
	}

	// ---- J13 leaderboard ----

	[Fact]
	public void LeaderboardShowsTheScoresPostedWhenTheLastRunEnded()
	{
		Play.Start("int HighestScore=1234", "int TotalKills=56", "int TotalBossKills=7");
		Engine.Leaderboards.Clear();
		RunAndDie();
		Play.Press("Main Menu");
		Play.Press("Leaderboard");
		Assert.True(Play.Logged("  " + CubeSamuraiRUN.leaderboard_longest_run + ": 1234"));
		Assert.True(Play.Logged("  " + CubeSamuraiRUN.leaderboard_total_kills + ": 56"));
		Assert.True(Play.Logged("  " + CubeSamuraiRUN.leaderboard_bosses_killed + ": 7"));
		Play.NoErrors();
	}

	// ---- J14 extras ----

	// ---- J15 tutorial, shop message and store windows ----

	// ---- J26 missions ----

	// ---- J27 achievements ----

	// ---- J28 analytics ----
}
