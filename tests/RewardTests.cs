// Daily check and spinner, missions, achievements, leaderboards, extras, the windows nothing opens,
// and analytics (jobs J9-J15, J26-J28).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EngineStandIn;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests set the day keys through LastPlayed to choose between a new day, a same-day start and a
/// missed day, then check counters, screens and the logged analytics lines.
/// </summary>
public class RewardTests
{
	/// <summary>
	/// Kept as a number so LastPlayed can subtract days from it.
	/// </summary>
	static readonly int Today = DateTime.Today.DayOfYear;

	// A save last played that many days ago (0: the daily check already ran today).
	static string[] LastPlayed(int daysAgo, params string[] save)
	{
		// Both day keys get the same value; with daysAgo 1 on day 100 each becomes 99.
		return save.Concat(new[] { "int lastDailyDay=" + (Today - daysAgo), "int MissionLastDayPlayed=" + (Today - daysAgo) }).ToArray();
	}

	static string Text(string key) { return LanguageManager.Instance.GetTextValue(key); }

	/// <summary>
	/// First control drawn with exactly this text; Linq's First throws when none matches.
	/// </summary>
	static Control Drawn(string text) { return Engine.Screen.First(c => c.Text == text); }

	// The start screen's Missions panel is a box with an invisible button over it.
	static void OpenMissions()
	{
		// Play.Press finds buttons by text or style, so the click goes to the centre of the drawn
		// box's rectangle.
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
		// 300 frames let the wheel stop and pay before anything is checked.
		Engine.Frames(300);
	}

	// From the Boosts screen's Done into the run, past the first-run tutorial; after what happens
	// in the run the player dies on spikes, whatever protects it, and the revive window opens.
	static void RunUntilDeath(Action inRun = null)
	{
		Play.Press("Results[1]");
		Engine.Frames(2);
		Play.Key("Return");
		if (inRun != null) inRun();
		// Death is called directly on the player, with "Spike" as the cause.
		PlayerControl.main.Death("Spike", true);
		Engine.Frames(3);
	}

	// From the start screen through a run to the results, skipping the revive.
	static void RunAndDie(Action inRun = null)
	{
		Play.Press("StartAndStore[2]");
		RunUntilDeath(inRun);
		// Skip turns down the revive; the 90 frames bring the results screen.
		Play.Press("Skip");
		Engine.Frames(90);
	}

	/// <summary>
	/// Only popup labels count, so the same text elsewhere on screen does not match.
	/// </summary>
	static bool ShowsPopup(string text) { return Engine.Screen.Any(c => c.Text == text && c.Style == "Achievements.label"); }

	// ---- J9 daily check ----

	[Fact]
	public void NewDayRollsAMissionResetsTheSpinsAndMovesTheStreak()
	{
		// Last played yesterday: the streak goes from 2 to 3 and spins and ads watched go back to
		// 0.
		Play.Start(LastPlayed(1, "int dailyConsecutives=2", "int spinnerSpins=3", "int spinnerAdsWatched=5", "int FreeSpinAvailable=0"));
		Assert.True(Play.Logged("DAY: " + Today));
		Assert.True(Play.Logged("DeltaDNA event missionStart {missionName=" + MissionController.main.currentMission.missionName + "}"));
		Assert.Equal(3, GameController.main.dailyConsecutives);
		Assert.Equal(0, GameController.main.SpinnerSpins);
		Assert.Equal(0, GameController.main.spinnerAdsWatched);
		OpenSpinner();
		Assert.True(Play.Shows(Text("Daily.SpinsAvailable") + "!") && Play.Shows("SPIN WHEEL"));
		Play.NoErrors();
	}

	[Fact]
	public void StreakResetsAfterAGapAndASecondStartTheSameDayChangesNothing()
	{
		// Two days ago breaks the streak, so 4 becomes 0.
		Play.Start(LastPlayed(2, "int dailyConsecutives=4"));
		Assert.Equal(0, GameController.main.dailyConsecutives);

		// A second start the same day keeps streak, spins and mission, and logs no missionStart.
		Play.Start(LastPlayed(0, "int dailyConsecutives=4", "int spinnerSpins=2", "int FreeSpinAvailable=0", "int MissionNum=3"));
		Assert.False(Play.Logged("missionStart"));
		Assert.Equal(4, GameController.main.dailyConsecutives);
		Assert.Equal(2, GameController.main.SpinnerSpins);
		Assert.Equal(3, MissionController.main.currentMissionNum);
		OpenSpinner();
		// Two spins already used and no free spin leave no wheel to spin.
		Assert.True(Play.Shows(Text("Daily.NoSpinsAvailable")));
		Assert.False(Play.Shows("SPIN WHEEL"));
		Play.NoErrors();
	}

	[Fact]
	public void OnAMonthsLastDayTheNextMissionStartsTheFirstOfTheNextMonth()
	{
		Play.Start(LastPlayed(0));
		MissionController.main.lastDayPlayed = 30;
		// Called with day 31 at 15:00 on the month's last day, the next mission start is 1
		// February at midnight.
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
		// Every kind of spinner reward adds to this sum, so any payout raises it.
		return g.totalDreams + g.totalGems + g.armour1.count + g.armour2.count + g.magnet.count + g.distance1.count + g.distance2.count
			+ c.hats.Concat(c.armings).Concat(c.leggings).Concat(c.swords).Count(i => i.unlocked) + c.skins.Sum(s => s.skins.Count(i => i.unlocked));
	}

	[Fact]
	public void SpinWheelPaysARewardThenAnAdGivesAnotherSpin()
	{
		Play.Start();
		OpenSpinner();
		int before = Wealth();
		SpinToTheEnd();
		Assert.True(Wealth() > before);
		Assert.True(Play.Logged("DeltaDNA event spinnerReward {"));
		Play.Press("WATCH AD");
		Assert.True(Play.Logged("Ad spinner shown"));
		Assert.True(Play.Shows("SPIN WHEEL"));
		// The ad counts once and gives the SPIN WHEEL button back.
		Assert.Equal(1, GameController.main.spinnerAdsWatched);
		Play.NoErrors();
	}

	[Fact]
	public void PaidSpinCostsSpinnerSpinsPlusOneGemsAndIsOffWhenGemsAreShort()
	{
		// The price is spinnerSpins plus one, 2 + 1 = 3 gems, so 2 gems leave the button disabled.
		Play.Start(LastPlayed(0, "int FreeSpinAvailable=0", "int spinnerAdsWatched=5", "int spinnerSpins=2", "int TotalGems=2"));
		OpenSpinner();
		Assert.False(Drawn("SPIN    3").Enabled);

		Play.Start(LastPlayed(0, "int FreeSpinAvailable=0", "int spinnerAdsWatched=5", "int spinnerSpins=2", "int TotalGems=5"));
		OpenSpinner();
		Play.Press("SPIN    3");
		Assert.True(Play.Logged("DeltaDNA event transaction {productsSpent=[virtualCurrency Gems (Premium) 3], productsReceived=[item Free Spin (Spinner Spin) x1]}"));
		// 5 gems less 3 leave 2, and the spin count rises to 3.
		Assert.Equal(2, GameController.main.totalGems);
		Assert.Equal(3, GameController.main.SpinnerSpins);
		Assert.True(Play.Shows("SPIN WHEEL"));
		Play.NoErrors();
	}

	[Fact]
	public void TheFifthAdSpinOfTheDayIsTheLast()
	{
		// Four ads watched make the next the fifth of the day.
		Play.Start(LastPlayed(0, "int FreeSpinAvailable=0", "int spinnerAdsWatched=4", "int TotalGems=1"));
		OpenSpinner();
		Play.Press("WATCH AD");
		SpinToTheEnd();
		Assert.False(Play.Shows("WATCH AD"));
		// Without spinnerSpins in the save the paid spin costs 0 + 1 = 1 gem.
		Assert.True(Play.Shows("SPIN    1"));
		Play.NoErrors();
	}

	// ---- J11 missions screen ----

	[Fact]
	public void MissionsScreenShowsTheMissionProgressAndCountdown()
	{
		Play.Start(LastPlayed(1));
		OpenMissions();
		MissionController.MissionClass mission = MissionController.main.currentMission;
		Assert.True(Play.Shows(Text(mission.missionName)) && Play.Shows(Text(mission.missionText)));
		Assert.True(Play.Shows("0%"));
		TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
		Control countdown = Engine.Screen.First(c => Regex.IsMatch(c.Text, @"^\d\d:\d\d:\d\d$"));
		// The countdown to midnight may be a minute off either way, as seconds pass between
		// drawing and checking.
		Assert.InRange(TimeSpan.Parse(countdown.Text).TotalMinutes, left.TotalMinutes - 1, left.TotalMinutes + 1);
		Play.NoErrors();
	}

	// ---- J12 achievements screen ----

	[Fact]
	public void AchievementsScreenListsProgressRewardsAndLocksAndOpensThePlatformList()
	{
		Play.Start("int AchievementConeKills=3", "int AchievementComplete6=1", "int AchievementActive7=1", "int AchievementCount7=3");
		Play.Press("Awards");
		Assert.True(Play.Shows(Text("Achievement.A06Name")) && Play.Shows(Text("Word.Complete") + "!"));
		Assert.True(Play.Shows(Text("Word.Current") + ": 3"));
		Assert.True(Play.Shows(Text("Word.Locked") + "!"));
		Assert.True(Play.Shows(Text("Word.Reward") + ": " + Text("Achievement.A07Prize")));
		Play.Press("SharedButtons[26]");
		Assert.True(Play.Logged("Achievements:"));
		Play.NoErrors();
	}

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
		// Cleared because the leaderboards dictionary is static and keeps scores posted by earlier
		// tests.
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

	[Fact]
	public void ExtrasTogglesSoundAndMusicAndCreditsScrollTheCredits()
	{
		Play.Start();
		Play.Press("Extras");
		Play.Press("ExtrasCredits[8]");
		// Buttons 8 and 9 mute and unmute through the listener volume, 6 and 7 pause and resume
		// music.
		Assert.Equal(0f, AudioListener.volume);
		Play.Press("ExtrasCredits[9]");
		Assert.Equal(1f, AudioListener.volume);
		Play.Press("ExtrasCredits[6]");
		Assert.True(GameController.main.musicPause);
		Play.Press("ExtrasCredits[7]");
		Assert.False(GameController.main.musicPause);

		Play.Press("Credits");
		string[] lines = (Resources.Load("Credits") as TextAsset).text.Split('\n');
		float top = Drawn(lines[0]).Rect.y;
		Engine.Frames(180);
		// After 180 frames the first credits line has moved up, to a smaller y.
		Assert.True(Drawn(lines[0]).Rect.y < top);
		Assert.All(lines, l => Assert.True(Play.Shows(l)));
		Play.NoErrors();
	}

	// ---- J15 tutorial, shop message and store windows ----

	[Fact]
	public void TutorialShopMessageAndStoreWindowsWorkWhenOpened()
	{
		Play.Start("string ShownTutorials=Upgrades");
		// Opened directly; time is stopped (timeScale 0) while it shows and runs again after Back.
		MenuGUI.main.ShowTutorial(1);
		Engine.Frames(2);
		Assert.True(Play.Shows("Dream Magnet") && Play.Shows(Text("Tutorial.Magnet")));
		Assert.Equal(0f, Time.timeScale);
		Play.Press("SharedButtons[2]");
		Assert.True(Play.Shows("Welcome"));
		Play.Press("Back");
		Assert.Equal(1f, Time.timeScale);

		MenuGUI.main.gui.Push(new ShopMessageGUIWindow("Thanks for your purchase"));
		Engine.Frames(2);
		Assert.True(Play.Shows("Thanks for your purchase"));
		Play.Press("Back");
		Assert.False(Play.Shows("Thanks for your purchase"));

		MenuGUI.main.gui.Push(new StoreGUIWindow());
		Engine.Frames(2);
		// The store window's StartAndStore[3] opens Upgrades; two Backs return to the start
		// screen.
		Play.Press("StartAndStore[3]");
		Assert.True(Play.Shows(Text("Name.Upgrades")));
		Play.Press("Back");
		Play.Press("Back");
		Assert.True(Play.Shows("Awards"));
		Play.NoErrors();
	}

	// ---- J26 missions ----

	[Fact]
	public void MissionCountedInTheRunPaysItsCycleDayWithPopupAndReward()
	{
		// Mission 0 at goal 9 completes with the next kill; cycle day 2 pays 700, so 100 + 700 =
		// 800.
		Play.Start(LastPlayed(0, "int MissionNum=0", "float MissionCurrentGoal=9", "int MissionCycleDay=2", "int TotalDreams=100"));
		RunAndDie(() =>
		{
			MissionController.main.EnemyKilled();
			Engine.Frames(2);
			Assert.True(ShowsPopup(Text("Mission.KillConeTroopers") + "\n"));
		});
		Assert.Equal(800, GameController.main.totalDreams);
		Assert.True(Play.Shows(Text("Reward.DailyCoins")) && Play.Shows("x700"));
		Assert.True(Play.Logged("DeltaDNA event missionCompleted {missionName=Mission.KillConeTroopers, reward=[item Coins (Basic Currency) x700]}"));
		Play.NoErrors();
	}

	[Fact]
	public void CycleMovesOnAfterACompletedDayWrapsAfterDayFiveAndRestartsAfterAMissedOne()
	{
		Play.Start(LastPlayed(1, "int MissionLastDayComplete=" + (Today - 1), "int MissionCycleDay=3"));
		// A mission completed yesterday moves the cycle from day 3 to day 4, whose reward is the
		// mystery box.
		Assert.Equal(4, MissionController.main.currentCycleDay);
		Assert.Equal(Text("Word.MysteryBox"), MissionController.main.getDailyRewardString());

		Play.Start(LastPlayed(1, "int MissionLastDayComplete=" + (Today - 1), "int MissionCycleDay=4"));
		// From day 4 the next completed day wraps to 0.
		Assert.Equal(0, MissionController.main.currentCycleDay);

		Play.Start(LastPlayed(1, "int MissionLastDayComplete=" + (Today - 2), "int MissionCycleDay=3"));
		// A completion two days ago means a missed day, so the cycle starts again at 0.
		Assert.Equal(0, MissionController.main.currentCycleDay);
		Play.NoErrors();
	}

	[Fact]
	public void KillsShowAsPercentDoneAndADreamSpoilsARunWithoutDreams()
	{
		Play.Start(LastPlayed(0, "int MissionNum=0"));
		MissionController.main.EnemyKilled();
		MissionController.main.EnemyKilled();
		MissionController.main.EnemyKilled();
		OpenMissions();
		// Three kills read as 30%, a tenth per kill.
		Assert.True(Play.Shows("30%"));

		Play.Start(LastPlayed(0, "int MissionNum=14"));
		MissionController.main.CoinCollected(false);
		MissionController.main.Distance(600);
		// Mission 14 fails for a run in which a dream was collected, even past 600; newRun starts
		// a clean run.
		Assert.False(MissionController.main.missionComplete);
		MissionController.main.newRun();
		MissionController.main.EnemyKilled();
		MissionController.main.Distance(600);
		Assert.True(MissionController.main.missionComplete);
		Play.NoErrors();
	}

	[Fact]
	public void EndRoundBetweenCompletesOnlyForADeathInsideTheRange()
	{
		Play.Start(LastPlayed(0, "int MissionNum=8"));
		MissionController.main.Distance(1600);
		// A fall at 1600 is outside the range, a fall at 1200 inside it.
		MissionController.main.Death("Fall");
		Assert.False(MissionController.main.missionComplete);

		MissionController.main.newRun();
		MissionController.main.Distance(1200);
		MissionController.main.Death("Fall");
		Assert.True(MissionController.main.missionComplete);
		Play.NoErrors();
	}

	// ---- J27 achievements ----

	[Fact]
	public void AchievementCompletesWithPopupPaysOpensTheNextTierAndReportsProgress()
	{
		Play.Start("int TotalDreams=100");
		RunAndDie(() =>
		{
			AchievementController.main.AddCumulativeConeKill();
			Engine.Frames(2);
			Assert.True(ShowsPopup(Text("Achievement.A06Name") + "\n" + Text("Word.Reward") + ": " + Text("Achievement.A06Prize")));
		});
		// The cone kill completes A06, whose 500 prize gives 100 + 500 = 600, and opens tier 7.
		Assert.Equal(600, GameController.main.totalDreams);
		Assert.True(AchievementController.main.achievementList[7].active);
		Assert.Equal(100, Engine.AchievementProgress["ACHIEVEMENT_ID_06"]);
		Assert.True(Play.Shows(Text("Reward.AchieveCoins")) && Play.Shows("x500"));
		Play.NoErrors();
	}

	[Fact]
	public void ItemPrizeUnlocksItsItemOrGivesAGemWhenAlreadyOwned()
	{
		// 99 rocket boots with the tiers before 14 complete and 14 active, so one more completes
		// it.
		string[] almost = { "int AchievementRocketBoots=99", "int AchievementComplete12=1", "int AchievementComplete13=1", "int AchievementActive14=1" };
		Play.Start(almost);
		AchievementController.main.AddRocketBoots();
		Assert.True(CustomizeController.main.armings.First(a => a.ID == 1002).unlocked);
		// Single also proves exactly one reward was queued.
		Assert.Equal(Text("Reward.AchieveArm"), GameController.main.rewards.Single().description);

		Play.Start(almost.Concat(new[] { "int 1002=1" }).ToArray());
		AchievementController.main.AddRocketBoots();
		// With arm 1002 already owned the prize becomes 1 gem.
		Assert.Equal(1, GameController.main.totalGems);
		Assert.Equal(Text("Reward.AchieveGems"), GameController.main.rewards.Single().description);
		Play.NoErrors();
	}

	// ---- J28 analytics ----

	[Fact]
	public void AnalyticsEventsAreRecordedWithTheirParameters()
	{
		Play.Start("int TotalDreams=5000", "string ShownTutorials=Upgrades", "int PickedHat=3", "int PickedArms=1003", "int PickedLegs=2003", "int PickedSword=3003", "int PickedSkin=5003");
		// The full set picked in the save logs the set-bonus event at start.
		Assert.True(Play.Logged("DeltaDNA event setBonusActive {itemType=SetBonus, itemName=Armor}"));
		Play.Press("Upgrades");
		Play.Press("Buy");
		Play.Press("Yes");
		Assert.True(Play.Logged("DeltaDNA event skillUpgraded {skillName=Upgrades.DreamMultName, currentSkillLevel=0, newSkillLevel=1}"));
		Play.Press("Back");
		Play.Press("StartAndStore[2]");
		Play.Press("Buy");
		Assert.True(Play.Logged("DeltaDNA event transaction {productsSpent=[virtualCurrency Coins (Basic Currency) 500], productsReceived=[item Boost.Armour1 (Boost) x1]}"));
		RunUntilDeath();
		// The revive button labelled with its 1000 cost pays in coins.
		Play.Press("1000");
		Assert.True(Play.Logged("DeltaDNA event playerSpawned {wasRespawn=True, respawnType=Coins, respawnCost=1000}"));
		Engine.Quit();
		// totalCoins is read from the game, since the upgrade, boost and revive changed the total;
		// quitting logs gameEnded.
		Assert.True(Play.Logged("DeltaDNA event gameEnded {lifetimeCoins=5000, totalCoins=" + GameController.main.totalDreams + ", totalGems=0, adsWatched=0}"));
		Play.NoErrors();
	}
}
