// The run (scene 1), jobs J16-J25: started from the start screen as a player starts it; contacts the
// missing physics would report are delivered by SendMessage to the objects of the scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Read on each access, so these follow whatever GameController.main and PlayerControl.main
	/// hold now; after a second StartRun in the same test they reach that run's objects.
	/// </summary>
	static GameController Game { get { return GameController.main; } }
	static PlayerControl Player { get { return PlayerControl.main; } }

	// Boosts/play, then Done; the first run's tutorial closes on a key. The player is held up at the
	// height it starts at, as the missing ground would.
	static void StartRun(params string[] save)
	{
		// Tests that buy or pick a boost call the two halves themselves with a Press in between,
		// as the magnet and armour tests do.
		Boosts(save);
		Done();
	}

	static void Boosts(params string[] save)
	{
		// Each save entry has the form "type Name=value", e.g. "int TotalDreams=600", and is
		// handed to Play.Start as given.
		Play.Start(save);
		// StartAndStore[2] on the start screen leaves the run at the boosts step, where tests may
		// press Buy or Boosts[2] before Done.
		Play.Press("StartAndStore[2]");
	}

	static void Done()
	{
		// Results[1] leaves the boosts step; the three frames let the tutorial be drawn before the
		// assertion looks for its style.
		Play.Press("Results[1]");
		Engine.Frames(3);
		Assert.True(Drawn("Tutorial[0]"));
		// Return closes the tutorial, and Hold comes after it so the player is held once the run
		// is under way.
		Play.Key("Return");
		Hold();
	}

	/// <summary>
	/// True makes the CharacterController count as grounded; Die passes false so the player can
	/// fall.
	/// </summary>
	static void Hold() { Engine.Ground(Player.GetComponent<CharacterController>(), true); }

	/// <summary>
	/// Matches on the element's style name only, whatever text it shows.
	/// </summary>
	static bool Drawn(string style) { return Engine.Screen.Any(c => c.Style == style); }

	static float TargetX { get { return Game.GetTargetXPos(); } }

	static BossController.BossState BossState { get { return BossController.main.currentState; } }

	static GameObject[] Active(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	static float X(GameObject g) { return g.transform.position.x; }

	// Runs frames while the condition holds, up to a limit.
	static void FramesWhile(System.Func<bool> condition, int limit)
	{
		// Stops at the limit or as soon as the condition turns false; the assertion then fails the
		// test if the limit ran out with the condition still true, e.g. FramesWhile(cond, 120)
		// gives up after 120 frames.
		for (int i = 0; i < limit && condition(); i++) Engine.Frame();
		Assert.False(condition());
	}

	// A sword swing, and the contact it makes with the object while it lasts.
	static void Strike(GameObject target)
	{
		// Return starts the swing before the contact is sent, so the contact arrives while the
		// swing is active; callers wait 15 frames first so the cooldown has passed.
		Play.Key("Return");
		Player.gameObject.SendMessage("OnTriggerStay", target.collider);
	}

	static void Die()
	{
		// Releasing the ground lets the player fall, and 90 frames are allowed for that fall to
		// kill; the three frames after let the screens that follow death be drawn before a test
		// looks for Skip, Free or WATCH AD.
		Engine.Ground(Player.GetComponent<CharacterController>(), false);
		Engine.Frames(90);
		Assert.True(Player.isDead);
		Engine.Frames(3);
	}

	// ---- J16 ----

	[Fact]
	public void RunStartShowsTutorialAndHudAppliesBoostsAndMovesRight()
	{
		// The save gives 600 dreams before Buy is pressed at the boosts step.
		Boosts("int TotalDreams=600");
		Play.Press("Buy");
		Done();
		Assert.True(Play.Shows("Distance: 0M") && Play.Shows("Best: 0M") && Play.Shows("100"));
		Assert.Equal(1, Player._flameLvl);
		Assert.False(Game.armour1.used);
		// runsTotal counts this as the first run; the results boost test expects 2 after a second
		// start.
		Assert.Equal(1, Game.runsTotal);
		// A ground texture that slows as the run speeds up still scrolls at the start speed.
		ScrollingTexture ground = Game.targetPoint.GetComponentInChildren<ScrollingTexture>();
		// decay is turned on by the test so the check covers a decaying texture: its offset must
		// still grow over the 60 frames.
		ground.decay = true;
		float offset = ground.renderer.material.GetTextureOffset("_MainTex").x;
		Engine.Frames(60);
		Assert.True(ground.renderer.material.GetTextureOffset("_MainTex").x > offset);
		// After 60 frames the target point is 14 to 16 units along, the player within one unit of
		// it, and the HUD distance is the score cut to an int.
		Assert.InRange(TargetX, 14, 16);
		Assert.InRange(Player.transform.position.x, TargetX - 1, TargetX + 1);
		Assert.True(Play.Shows("Distance: " + (int)Player.score + "M"));
		Play.NoErrors();
	}

	[Fact]
	public void MagnetBoostPullsFromTheRangeTableForTheDurationTable()
	{
		// The save holds one magnet boost, picked with Boosts[2] before Done, so the run starts
		// with the magnet on.
		Boosts("int magnet=1");
		Play.Press("Boosts[2]");
		Done();
		Assert.True(Player.magnetActive);
		GameObject dream = ObjectPooler.main.GetSmallDreamInstance();
		// A dream 12.5 units above the player is within the pull: after 10 frames it is less than
		// 9 away, and within 60 more it has been collected.
		dream.transform.position = Player.transform.position + Vector3.up * 12.5f;
		Engine.Frames(10);
		Assert.InRange(Vector3.Distance(dream.transform.position, Player.transform.position), 0, 9);
		Engine.Frames(60);
		Assert.Equal(1, Game.totalDreams);
		// Counting from Done, the magnet is still on after 10 + 60 + 480 = 550 frames and off
		// after 610.
		Engine.Frames(8 * 60);
		Assert.True(Player.magnetActive);
		Engine.Frames(60);
		Assert.False(Player.magnetActive);
		Play.NoErrors();
	}

	// ---- J17 ----

	[Fact]
	public void LevelPlacesPooledPlatformsAndSpawnsAheadAndChangesAreaWithRollback()
	{
		StartRun();
		List<GameObject> placed = new List<GameObject>();
		HashSet<string> ahead = new HashSet<string>();
		// 95 * 60 frames are run; platforms and objects ahead are sampled while the run goes on.
		for (int i = 0; i < 95 * 60; i++)
		{
			Engine.Frame();
			GameObject last = PlatformControllerScript.main.lastPlat;
			// A platform is recorded only when lastPlat changes, and each new one must sit more
			// than 40 units ahead of the player.
			if (last && (placed.Count == 0 || placed.Last() != last))
			{
				placed.Add(last);
				Assert.True(X(last) > X(Player.gameObject) + 40);
			}
			// Every 30 frames the names of pickups, spikes and enemies more than 40 beyond the
			// target point are gathered.
			if (i % 30 == 0)
				ahead.UnionWith(Active("Pickup").Concat(Active("Spike")).Concat(Active("Enemy")).Where(g => X(g) > TargetX + 40).Select(g => g.name));
		}
		// Some platform object appears twice in the list, so placed platforms are reused.
		Assert.True(placed.Distinct().Count() < placed.Count);
		Assert.Superset(new HashSet<string> { "Dream(Clone)", "Spike(Clone)", "Cone Trooper(Clone)" }, ahead);
		// By the end the area has moved on to background 1, with only that background active.
		Assert.Equal(1, AreaController.main.currentBackground);
		Assert.True(AreaController.main.backgrounds[1].activeSelf && !AreaController.main.backgrounds[0].activeSelf);
		float rollback = Game.GetRollbackDistance();
		// The rollback is a positive multiple of 100 and the score equals target point plus
		// rollback within one unit, e.g. rollback 100 and target 20 give a score near 120.
		Assert.True(rollback >= 100 && rollback % 100 == 0);
		Assert.InRange(Player.score, TargetX + rollback - 1, TargetX + rollback + 1);
		Play.NoErrors();
	}

	[Fact]
	public void LeavingWhileABossComesInLetsTheNextRunChangeArea()
	{
		StartRun();
		// Waits up to 200 * 60 frames for the boss to leave Waiting, then leaves to the main menu
		// while it comes in.
		FramesWhile(() => BossState == BossController.BossState.Waiting, 200 * 60);
		Play.Key("Escape");
		Play.Press("Main Menu");
		// Done is not used here: it asserts the tutorial and presses Return, which this second
		// start does without.
		Play.Press("StartAndStore[2]");
		Play.Press("Results[1]");
		Hold();
		// The next run's spikes and troopers come as soon as the first run's did.
		int start = Engine.FrameCount;
		FramesWhile(() => !Active("Spike").Concat(Active("Enemy")).Any(), 20 * 60);
		Engine.Frames(95 * 60 - (Engine.FrameCount - start));
		Assert.Equal(1, AreaController.main.currentBackground);
		Assert.False(AreaController.transitioning);
		Assert.True(PlatformControllerScript.spawnEnemies);
		Play.NoErrors();
	}

	// ---- J18 ----

	[Fact]
	public void ReturnSwingsSpaceJumpsTwiceAndBothKeysSlam()
	{
		StartRun();
		// ground is the height Hold keeps the player at; after the slam the player must be back at
		// exactly this height.
		float ground = Player.transform.position.y;
		// The sword's cooldown counts from time 0.
		Engine.Frames(15);
		Assert.Null(Player.swordScript.GetComponentInChildren<TrailArc>());
		Play.Key("Return");
		Assert.NotNull(Player.swordScript.GetComponentInChildren<TrailArc>());
		// Space within 0.05 s of Return would count as both keys.
		Engine.Frames(5);
		// Space held 12 frames lifts the player above 2 units within 20 frames; a second Space in
		// the air takes it above 8 and higher than the first.
		Engine.Key("Space", 12);
		Engine.Frames(20);
		float first = Player.transform.position.y;
		Assert.True(first > 2);
		Engine.Key("Space", 12);
		Engine.Frames(14);
		Assert.True(Player.transform.position.y > first);
		Assert.True(Player.transform.position.y > 8);
		// Return and Space together in the air slam, and within 10 frames the player is back at
		// ground height.
		Engine.Key("Return");
		Engine.Key("Space");
		Engine.Frames(10);
		Assert.Equal(ground, Player.transform.position.y);
		Play.NoErrors();
	}

	[Fact]
	public void TopSlamKillsAndBanksAroundItAndEachCountsOnce()
	{
		// Both last-played days are set to today's day of year, so the save reads as from the same
		// day.
		int today = System.DateTime.Today.DayOfYear;
		StartRun("int Upgrade7=5", "int MissionNum=1", "int lastDailyDay=" + today, "int MissionLastDayPlayed=" + today);
		Engine.Key("Space", 12);
		Engine.Frames(20);
		GameObject trooper = ObjectPooler.main.GetEnemyInstance();
		// The trooper is placed 4 ahead and 3 below the jumping player, with a dream 5 ahead and 2
		// below, so the slam down passes both.
		trooper.transform.position = Player.transform.position + new Vector3(4, -3, 0);
		ObjectPooler.main.GetSmallDreamInstance().transform.position = Player.transform.position + new Vector3(5, -2, 0);
		Engine.Key("Return");
		Engine.Key("Space");
		// At most 30 frames are allowed for landing; the one dream counts as a pickup and towards
		// the mission goal.
		FramesWhile(() => !Player.GetComponent<CharacterController>().isGrounded, 30);
		Assert.Equal(1, Player.pickupCount);
		Assert.Equal(1, MissionController.main.currentGoal);
		// The trooper's dreams come to the player without counting for the mission.
		Engine.Frames(60);
		Assert.Equal("Untagged", trooper.tag);
		// The trooper's 5 dreams take pickupCount from 1 to 6 while currentGoal stays at 1.
		Assert.Equal(6, Player.pickupCount);
		Assert.Equal(1, MissionController.main.currentGoal);
		// Kills are read after Die, so totalKills holds the one slammed trooper.
		Die();
		Assert.Equal(1, Game.totalKills);
		Play.NoErrors();
	}

	// ---- J19 ----

	static void Touch(GameObject pickup) { pickup.SendMessage("OnTriggerEnter", Player.collider); }

	[Fact]
	public void PickupsBankDreamsAndStartMagnetDashWithSteeringAndArmour()
	{
		StartRun();
		float ground = Player.transform.position.y;
		// A formation's dream above the body is taken where it touches the body's box; one higher up stays.
		ObjectPooler.main.GetSmallDreamInstance().transform.position = Player.transform.position + Vector3.up * 2.4f;
		GameObject high = ObjectPooler.main.GetSmallDreamInstance();
		high.transform.position = Player.transform.position + Vector3.up * 3.5f;
		Engine.Frames(2);
		Assert.Equal(1, Game.totalDreams);
		Assert.Equal(1, Player.pickupCount);
		Assert.True(high.activeSelf);
		GameObject magnet = ObjectPooler.main.GetMagnetInstance();
		Engine.Frame();
		Touch(magnet);
		Assert.True(Player.magnetActive);
		GameObject dash = ObjectPooler.main.GetDashInstance();
		// The dash pickup goes inactive when touched; 60 frames later globalSpeed is over 1.5
		// times startSpeed and, with Space held 10 frames, the player is over a unit above ground.
		Touch(dash);
		Assert.False(dash.activeSelf);
		Engine.Key("Space", 10);
		Engine.Frames(60);
		Assert.True(GameController.globalSpeed > 1.5f * Game.startSpeed);
		Assert.True(Player.transform.position.y > ground + 1);
		// A flame pickup during the dash leaves _flameLvl at 1.
		Touch(ObjectPooler.main.GetFlameInstance());
		Assert.Equal(1, Player._flameLvl);
		Play.NoErrors();
	}

	[Fact]
	public void DashWithTopUpgradeAndSetBonusUsesTheTopPower()
	{
		StartRun("int PickedModel=1", "int PickedHat=4", "int PickedArms=1004", "int PickedLegs=2004", "int PickedSword=3004", "int PickedSkin=6004", "int Upgrade3=5");
		// The picked parts with Upgrade3=5 give power-up level 6 for index 3, one above the
		// upgrade.
		Assert.Equal(6, Game.GetPowerUpLevel(3));
		Touch(ObjectPooler.main.GetDashInstance());
		// 7.5 * 60 frames after the dash starts the speed is still over 1.5 times the start speed.
		Engine.Frames((int)(7.5f * 60));
		Assert.True(GameController.globalSpeed > 1.5f * Game.startSpeed);
		Play.NoErrors();
	}

	// ---- J20 ----

	// A trooper from the pool, standing on the ground ahead; the sword's cooldown has passed.
	static GameObject Trooper()
	{
		Engine.Frames(15);
		GameObject trooper = ObjectPooler.main.GetEnemyInstance();
		// The trooper goes 30 ahead and 0.3 below the player.
		trooper.transform.position = Player.transform.position + new Vector3(30, -0.3f, 0);
		return trooper;
	}

	static GameObject Shot()
	{
		// Waits up to 120 frames for any projectile and takes the first found.
		FramesWhile(() => Active("Projectile").Length == 0, 120);
		return Active("Projectile")[0];
	}

	[Fact]
	public void TrooperFiresAndTheSwordKillsItForDreams()
	{
		StartRun();
		GameObject trooper = Trooper();
		// The shot flies towards negative x, back at the player.
		Assert.True(Shot().GetComponent<Projectile>().direction.x < 0);
		Strike(trooper);
		// A struck trooper is tagged Dead at once and Untagged 60 frames later, when its 5 dreams
		// have reached the player.
		Assert.Equal("Dead", trooper.tag);
		Engine.Frames(60);
		Assert.Equal("Untagged", trooper.tag);
		Assert.Equal(5, Player.pickupCount);
		Assert.Equal(1, AchievementController.main.cumulativeConeKills);
		Play.NoErrors();
	}

	[Fact]
	public void ReflectedShotKillsTheTrooperAndUnupgradedSwordLetsShotsThrough()
	{
		// Upgrade6=4 lets the sword send shots back; the second run below has no upgrade and its
		// shot keeps the Projectile tag.
		StartRun("int Upgrade6=4");
		GameObject trooper = Trooper();
		GameObject shot = Shot();
		Vector3 aim = shot.GetComponent<Projectile>().direction;
		Strike(shot);
		Assert.Equal("Dead", shot.tag);
		// A sent-back shot is tagged Dead and its direction is exactly reversed.
		Assert.Equal(-aim, shot.GetComponent<Projectile>().direction);
		// Two frames after the shot's contact with the trooper, the trooper is Untagged and the
		// shot inactive.
		shot.SendMessage("OnTriggerEnter", trooper.collider);
		Engine.Frames(2);
		Assert.Equal("Untagged", trooper.tag);
		Assert.False(shot.activeSelf);
		Assert.Equal(1, AchievementController.main.cumulativeReflects);
		Trooper();
		GameObject again = Shot();
		// The next trooper's shot is the same object, so shots are reused and can be sent back
		// again.
		Assert.Same(shot, again);
		Strike(again);
		Assert.Equal("Dead", again.tag);

		StartRun();
		Trooper();
		shot = Shot();
		Strike(shot);
		Assert.Equal("Projectile", shot.tag);
		Play.NoErrors();
	}

	[Fact]
	public void RunningIntoAWallBreaksItAndStunsAndADeflectingSwordBreaksIt()
	{
		StartRun();
		// The brick is the wall's child carrying WallScript; running into it breaks it and turns
		// daze on for under 70 frames.
		GameObject brick = ObjectPooler.main.GetWallInstance().transform.GetComponentInChildren<WallScript>().gameObject;
		Assert.False(Player.pcs.daze.enabled);
		Player.gameObject.SendMessage("OnControllerColliderHit", Engine.Hit(brick));
		Assert.Equal("Untagged", brick.tag);
		Assert.True(Player.pcs.daze.enabled);
		Engine.Frames(70);
		Assert.False(Player.pcs.daze.enabled);

		// With Upgrade6=2 a sword strike breaks the brick and no daze follows.
		StartRun("int Upgrade6=2");
		Engine.Frames(15);
		brick = ObjectPooler.main.GetWallInstance().transform.GetComponentInChildren<WallScript>().gameObject;
		Strike(brick);
		Assert.Equal("Untagged", brick.tag);
		Assert.False(Player.pcs.daze.enabled);
		Play.NoErrors();
	}

	// ---- J21 ----

	// Waits for the boss's next bomb or grenade, sends it back with the sword and lets it reach the boss.
	static void HitBoss(GameObject boss)
	{
		GameObject thrown = null;
		// thrown is assigned inside the condition, so after the loop it holds the first bomb or
		// grenade found; up to 60 * 60 frames are allowed.
		FramesWhile(() => (thrown = Active("Bomb").Concat(Active("Grenade")).FirstOrDefault()) == null, 60 * 60);
		Strike(thrown);
		thrown.SendMessage("OnTriggerEnter", boss.collider);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void BossComesAfterItsTimerTakesThreeDeflectedHitsDiesAndPaysDreams(int which)
	{
		StartRun("int Upgrade0=5");
		// The crates are all out, so a barricade spawn and the cargo ship go without.
		while (ObjectPooler.main.GetCrateInstance()) { }
		Assert.Empty(new BarricadeConeTrooperSpawn(0, -1, 10, LevelSpawns.spawnPlace.BOTH).GetSpawns(false));
		// 0 brings the cargo ship, as checked below.
		BossController.main.nextBoss = which;
		FramesWhile(() => BossState != BossController.BossState.Fighting, 240 * 60);
		// Up to 240 * 60 frames are allowed, but the fight must not start before 140 s of game
		// time.
		Assert.True(Time.time > 140);
		GameObject boss = Active("Enemy").Single(g => g.GetComponent<BossScript>() != null);
		Assert.Equal(which == 0, boss.GetComponent<BossCargoShipScript>() != null);
		HitBoss(boss);
		HitBoss(boss);
		Assert.Equal(BossController.BossState.Fighting, BossState);
		HitBoss(boss);
		// dreams is read before the last frames so only the boss's payout is counted after it.
		int dreams = Player.pickupCount;
		Engine.Frames(2);
		Assert.Equal(BossController.BossState.Dying, BossState);
		// With which = 1 the count rises by 100 + 5 * 2 = 110, with which = 0 by 105.
		Engine.Frames(4 * 60);
		// 100 from the boss, 5 from each of its troopers.
		Assert.Equal(dreams + 100 + 5 * (which + 1), Player.pickupCount);
		Die();
		Assert.Equal(1, Game.totalBossKills);
		Play.NoErrors();
	}

	// ---- J22 ----

	static void Hit(GameObject hazard) { Player.gameObject.SendMessage("OnControllerColliderHit", Engine.Hit(hazard)); }

	[Theory]
	[InlineData("Spike")]
	[InlineData("Enemy")]
	[InlineData("Projectile")]
	public void HazardEndsTheRunAndRecordsTheBestAndTheKills(string hazard)
	{
		StartRun();
		// A trooper is killed first so the recorded kills are 1 whichever hazard ends the run.
		Strike(Trooper());
		Engine.Frames(30);
		// The hazard reaches the player as a controller contact, and death follows with no frame
		// in between.
		Hit(hazard == "Spike" ? ObjectPooler.main.GetSpikeInstance(0)
			: hazard == "Enemy" ? ObjectPooler.main.GetEnemyInstance()
			: ObjectPooler.main.GetProjectileInstance(Player.transform.position, Quaternion.identity));
		Assert.True(Player.isDead);
		Engine.Frames(2);
		Assert.True(Play.Shows("Skip"));
		// Two frames later Skip shows and the best score equals the run's end score.
		Assert.True(Game.highestScore > 0);
		Assert.Equal(Player.endScore, Game.highestScore);
		Assert.Equal(1, Game.totalKills);
		Play.NoErrors();
	}

	[Fact]
	public void ArmourTakesAHitDashRunsThroughAndFallingKillsAnyway()
	{
		// The save holds an armour2 boost, picked with Boosts[2]; the run starts at flame level 2.
		Boosts("int armour2=1");
		Play.Press("Boosts[2]");
		Done();
		Assert.Equal(2, Player._flameLvl);
		GameObject spike = ObjectPooler.main.GetSpikeInstance(0);
		// The spike takes the armour: the player lives, the flame level drops to 0 and the spike's
		// collider is turned off.
		Hit(spike);
		Assert.False(Player.isDead);
		Assert.Equal(0, Player._flameLvl);
		Assert.False(spike.collider.enabled);
		Engine.Frames(10);
		Touch(ObjectPooler.main.GetDashInstance());
		GameObject trooper = ObjectPooler.main.GetEnemyInstance();
		Engine.Frame();
		// During the dash a trooper run into is killed and the player lives.
		Hit(trooper);
		Engine.Frames(2);
		Assert.False(Player.isDead);
		Assert.Equal("Untagged", trooper.tag);
		Touch(ObjectPooler.main.GetFlameInstance());
		Touch(ObjectPooler.main.GetFlameInstance());
		// Even after two flame pickups, falling kills within 10 * 60 frames, once y is -20 or
		// lower.
		Engine.Ground(Player.GetComponent<CharacterController>(), false);
		FramesWhile(() => !Player.isDead, 10 * 60);
		Assert.True(Player.transform.position.y <= -20);
		Play.NoErrors();
	}

	// ---- J23 ----

	// The revive's flash, the new player's slam from above and the HUD coming back.
	static void Revived()
	{
		// Twenty frames after a revive the player is alive above 5 units and the InGame[2] element
		// is drawn again.
		Engine.Frames(20);
		Assert.False(Player.isDead);
		Assert.True(Player.transform.position.y > 5);
		Assert.True(Drawn("InGame[2]"));
	}

	[Fact]
	public void PayingDreamsRevivesAndRaisesTheCost()
	{
		// 1200 dreams pay the 1000 revive, leaving 200, and the next revive costs 1500.
		StartRun("int TotalDreams=1200");
		Die();
		Play.Press("1000");
		Revived();
		Assert.Equal(200, Game.totalDreams);
		Assert.Equal(1500, Game.ReviveDreamCost);
		Play.NoErrors();
	}

	[Fact]
	public void ShortOfDreamsNothingHappensAndTheTimerLeadsToResults()
	{
		// With 500 dreams the 1000 press does nothing; after 5 * 60 frames the Main Menu shows.
		StartRun("int TotalDreams=500");
		Die();
		Play.Press("1000");
		Assert.True(Player.isDead);
		Assert.Equal(500, Game.totalDreams);
		Engine.Frames(5 * 60);
		Assert.True(Play.Shows("Main Menu"));
		Play.NoErrors();
	}

	[Fact]
	public void TokenThenGemsRevive()
	{
		// The first-revive achievement, which pays a token, is done already.
		StartRun("int revive=1", "int TotalGems=5", "int AchievementComplete21=1");
		Die();
		Assert.True(Play.Shows("Free"));
		Play.Press("Revive[3]");
		Revived();
		Assert.Equal(0, Game.revive.count);
		Die();
		Assert.True(Play.Shows("2"));
		Play.Press("Revive[3]");
		Revived();
		Assert.Equal(3, Game.totalGems);
		Play.NoErrors();
	}

	[Fact]
	public void AdRevivesOnceARun()
	{
		StartRun();
		Die();
		// The ad revive is offered once; after the second death WATCH AD is gone.
		Play.Press("WATCH AD");
		Revived();
		Die();
		Assert.False(Play.Shows("WATCH AD"));
		Play.NoErrors();
	}

	// ---- J24 ----

	[Fact]
	public void ResultsShowTheRunAndMainMenuSavesAndGoesBack()
	{
		StartRun();
		// 120 frames of running give an end score over 20.
		Engine.Frames(120);
		Die();
		Play.Press("Skip");
		Engine.Frames(60);
		string distance = Player.endScore.ToString();
		Assert.True(Player.endScore > 20);
		Assert.True(Play.Shows(distance) && Play.Shows("Distance Travelled") && Play.Shows("Personal Best"));
		Play.Press("Main Menu");
		Engine.Frames(3);
		Assert.Equal("MainMenu", Engine.LoadedSceneName);
		Assert.True(Play.Shows("Store"));
		// The HighestScore entry in the saved prefs file equals the shown distance.
		Assert.Contains("int HighestScore=" + distance, File.ReadAllLines(Engine.PlayerPrefsPath));
		Play.NoErrors();
	}

	[Fact]
	public void ResultsBoostButtonOpensBoostsForTheNextRun()
	{
		// 500 dreams in the save allow Buy on the boosts screen opened from results; Results[1]
		// there starts run 2 with the player alive at flame level 1.
		StartRun("int TotalDreams=500");
		Die();
		Play.Press("Skip");
		Engine.Frames(60);
		Play.Press("Results[1]");
		Assert.True(Play.Shows("Boosts"));
		Play.Press("Buy");
		Play.Press("Results[1]");
		Engine.Frames(2);
		Assert.Equal(2, Game.runsTotal);
		Assert.False(Player.isDead);
		Assert.Equal(1, Player._flameLvl);
		Play.NoErrors();
	}

	// ---- J25 ----

	[Fact]
	public void EscapePausesResumeGoesOnAndThePauseButtonsMainMenuSaves()
	{
		StartRun();
		Engine.Frames(60);
		Play.Key("Escape");
		// Escape sets timeScale to 0 and TargetX stays put for 30 frames; Resume sets it back to 1
		// and the target moves on.
		Assert.Equal(0, Time.timeScale);
		float x = TargetX;
		Engine.Frames(30);
		Assert.Equal(x, TargetX);
		Play.Press("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(TargetX > x);
		// InGame[2] opens the pause buttons again; going to the main menu restores timeScale to 1
		// and saves runsTotal=1.
		Play.Press("InGame[2]");
		Play.Press("Main Menu");
		Engine.Frames(3);
		Assert.Equal("MainMenu", Engine.LoadedSceneName);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("int runsTotal=1", File.ReadAllLines(Engine.PlayerPrefsPath));
		Play.NoErrors();
	}

	[Fact]
	public void EscapeWhileDeadDoesNotPause()
	{
		StartRun();
		Die();
		// Escape during death does not pause: Resume stays hidden and Skip stays shown.
		Play.Key("Escape");
		Assert.False(Play.Shows("Resume"));
		Assert.True(Play.Shows("Skip"));
		Play.NoErrors();
	}
}
