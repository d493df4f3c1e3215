/*
 * Keeps the game's persistent player state in a singleton that survives scene loads: the dream
 * balance and lifetime totals, boosts, upgrade levels, costume picks and tutorial flags. It saves
 * and restores this state through PlayerPrefs, together with state held by the mission,
 * achievement and customization singletons. Awake sets physics, speed and frame rate, allocates
 * the per-model item table and loads saved data, then refreshes the costume and recomputes set
 * bonuses, so those later steps see the loaded values. UpdateGearBonus fills suit modifiers, and
 * GetPowerUpLevel and GetPowerUpPower combine them with bought upgrade levels. _Rollback moves the
 * player and the track back toward the origin in steps of 100 units while keeping total distance
 * continuous, and the game saves whenever the app loses focus, pauses or quits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using SmartLocalization;

public class GameController : MonoBehaviour {
	/// <summary>
	/// The first instance to run Awake claims this; later copies destroy themselves, so other
	/// scripts reach the shared state through it.
	/// </summary>
	public static GameController main;
	/// <summary>
	/// Awake sets this to startSpeed of the instance that becomes main.
	/// </summary>
	public static float globalSpeed = 0;
	public static float globalDefaultSpeed = 25;
	public float startSpeed = 15;
	public float gravity = 40;
	public int ReviveDreamCost = 1000;

	public static float screenWidth = 1024;
	public static float screenHeight = 768;
	public static Matrix4x4 screenMatrix = Matrix4x4.identity;

	public static string appStoreLink = "http://appstore.example/game";


	/// <summary>
	/// In the setter, only an increase adds to lifetimeDreams: going from 100 to 250 adds 150,
	/// while going from 250 to 50 adds nothing. Writing _totalDreams directly skips that
	/// bookkeeping.
	/// </summary>
	public int totalDreams
	{
		get
		{
			return _totalDreams;
		}
		set
		{
			if (value-_totalDreams>0)
			{
				lifetimeDreams +=value-_totalDreams;
			}
			_totalDreams = value;
		}
	}
	private int _totalDreams;

	[SerializeField]
	private int _lifetimeDreams;

	/// <summary>
	/// The totalDreams setter raises this. It can also be assigned directly, which LoadGame does to
	/// restore the saved value.
	/// </summary>
	public int lifetimeDreams
	{
		get
		{
			return _lifetimeDreams;
		}
		set
		{
			_lifetimeDreams = value;
		}
	}

	public int totalGems;
	public int highestScore;
	public int totalKills;
	public int totalBossKills;
	public bool CanGenerateNewMission;
	public bool ReviveAdWatched;
	public int SpinnerSpins;
	public float soundVolume = 1.0f;
	public int adWatchCount = 0;
	public bool musicPause = false;
	public int hatPicked = 0;
	public int armingPicked = 0;
	public int leggingPicked = 0;
	public int swordPicked = 0;
	public int skinPicked = 0;
	public int modelPicked = 0;
	public int lastDailyDay = 0;
	public int dailyConsecutives = 0;
	public int spinnerAdsWatched = 0;
	public int earlySpins = 0;
	public int earlyPrize = 0;
	public int loginDay = 0;
	public int runsTotal = 0;
	public int runsSkipped = 0;
	public int nextReview = 10;
	public bool sharedFB = false;
	public bool tutorialShown  = false;
	public bool setBonusActive  = false;
	public bool ShopTutorialShown = false;
	public bool UpgradesTutorialShown  = false;
	public bool BoostTutorialShown  = false;
	public int pxInappInitialized = -1;


	public Queue<Reward> rewards = new Queue<Reward>();



	/// <summary>
	/// LoadGame derives ShopTutorialShown, UpgradesTutorialShown and BoostTutorialShown from
	/// substrings of this string. SaveGame stores only the string, so a change to one of those
	/// bools survives a restart only if this string changes too.
	/// </summary>
	public string ShownTutorials;

	[Serializable]
	public class Reward {
		public string description;
		public int count;
		public int customImage = 2;
		/// <summary>
		/// The constructor replaces the field's default of 2 with its argument.
		/// </summary>
		public Reward(int count, int customImage, string description)
		{
			this.count = count;
			this.customImage = customImage;
			this.description = description;
		}
	}


	[Serializable]
	public class Boost 
	{
		public string name;
		public int price;
		public int count;
		public bool used;
		public Boost(){}
	};
	/// <summary>
	/// SaveGame and LoadGame read count from all six boosts without a null check, so each one must
	/// be assigned.
	/// </summary>
	public Boost armour1;
	public Boost armour2;
	public Boost magnet;
	public Boost distance1;
	public Boost distance2;
	public Boost revive;


	[Serializable]
	public class PowerupClass {
		public string powerupName = "None";
		public string powerupDescription;
		public int level;
		public int[] powerupCosts;
		public float[] powerupLevels;
		public PowerupClass ( string powerupName,string powerupDescription, int[] powerupCosts,float[] powerupLevels)
		{
			this.powerupName = powerupName;
			this.powerupDescription = powerupDescription;
			this.powerupCosts = powerupCosts;
			this.powerupLevels = powerupLevels;
		}
	}

	[NonSerialized]
	public PowerupClass[] powerupUpgrades = {
		new PowerupClass("Upgrades.DreamMultName", "Upgrades.DreamMultDescription", new int[]{2500,5000,10000,20000,40000},new float[]{0,1,2,3,4,5}), //0Dream Multiplier
		new PowerupClass("Upgrades.MagnetRngName", "Upgrades.MagnetRngDescription", new int[]{1250,2500,5000,10000,20000},new float[]{6,7,8,9,10,11}), //1Magnet_Range
		new PowerupClass("Upgrades.MagnetDurName", "Upgrades.MagnetDurDescription", new int[]{1250,2500,5000,10000,20000},new float[]{5,6,7,8,9,10}), //2Magnet_Duration
		new PowerupClass("Upgrades.DashName", "Upgrades.DashDescription", new int[]{1250,2500,5000,10000,20000},new float[]{3,4,5,6,7,8}), //3Dash
		new PowerupClass("Upgrades.SacrdArmrName", "Upgrades.SacrdArmrDescription", new int[]{2500,5000,10000,20000,40000},new float[]{20,19,18,17,16,15}), //4Shield
		new PowerupClass("Upgrades.SacrdArmrDurationName", "Upgrades.SacrdArmrDurationDescription", new int[]{1250,2500,5000,10000,20000},new float[]{5,6,7,8,9,10}), //5Armor_Duration
		new PowerupClass("Upgrades.DeflectionName", "Upgrades.DeflectionDescription", new int[]{2500,5000,10000,20000,40000},new float[]{0,1,2,3,4,5}), //6Deflection
		new PowerupClass("Upgrades.MeteorSlamName", "Upgrades.MeteorSlamDescription", new int[]{5000,10000,20000,40000,80000},new float[]{0,0,0,6,7 ,8 })  //Meteor Slam
	};

	public bool suitWallBurst;
	/// <summary>
	/// UpdateGearBonus resets and sets these, and GetPowerUpLevel adds them to bought levels.
	/// </summary>
	public int suitStartArmor, suitPermMagnet, suitDeflection, suitMagnetDuration, suitMagnetRange, suitDash, suitArmorDuration, suitArmorDelay, suitDreamMult, suitSlam, suitMagnetRangeNoStack, suitDeflectNoStack;
	private GameObject _player;
	PlayerControl _playerControl;
	/// <summary>
	/// Holds one row per model with five entries each. Awake fills each row with 0, 1000, 2000,
	/// 3000 and 5000, the same numbers LoadGame uses as default picks for hat, arms, legs, sword
	/// and skin.
	/// </summary>
	public int[][] modelItemSelection;


	/// <summary>
	/// The getter caches the Player-tagged object. If none exists it logs an error, returns null
	/// and searches again on the next access.
	/// </summary>
	public GameObject player
	{
		get
		{
			if (_player == null)
			{
				_player = GameObject.FindGameObjectWithTag("Player");
				if (_player == null)
				{
					Debug.LogError("Player Object cannot be found");
				}
			}
			return _player;
		}
	}
	/// <summary>
	/// The first read resolves the component through player, so it depends on that object existing.
	/// The setter replaces the cached reference.
	/// </summary>
	public PlayerControl playerControl
	{
		get
		{
			if (_playerControl == null)
			{
				_playerControl = player.GetComponent<PlayerControl>();
			}
			return _playerControl;
		}
		set
		{
			_playerControl = value;
		}
	}
	private void Awake() {
		// Only the first instance initializes anything. Its Awake runs before that instance's
		// Start, which does the language and billing setup.
		if (main == null) {
			main = this;
			// The gravity field is used as a downward magnitude: a value of 40 gives (0, -40, 0).
			Physics.gravity = new Vector3(0, -gravity, 0);
			globalSpeed = startSpeed;
			Input.gyro.enabled = false;
			Application.targetFrameRate = 60;
			// CustomizeController.main must already be set when this Awake runs. The row count is
			// the number of models at that moment.
			modelItemSelection = new int[CustomizeController.main.models.Count][];
			for(int i =0;i<modelItemSelection.Length;i++)
			{
				modelItemSelection[i] = new int[5]{0,1000,2000,3000,5000};
			}

			// LoadGame has to come after the table is allocated, because it uses the table's
			// values as defaults. It has to come before the costume refresh and UpdateGearBonus,
			// which read the loaded picks and modelPicked.
			LoadGame();
			CustomizeController.main.updateCostumeNoModel();
			UpdateGearBonus();
			DontDestroyOnLoad(gameObject);
		} else {
			// A copy arriving with a reloaded scene is removed, so the first instance's state
			// stays in use.
			GameObject.Destroy(gameObject);

		}
	}

	private void Start()
	{
		// The check uses the enum name: SystemLanguage.French contains "French", and any other
		// system language falls through to "en".
		if (Application.systemLanguage.ToString().Contains("French"))
		{
			LanguageManager.Instance.ChangeLanguage("fr-FR");
		}
		else
		{
			LanguageManager.Instance.ChangeLanguage("en");
		}
		// The handler is attached before Initialise, so a readiness callback raised during
		// initialisation still reaches onBillerReady.
		Unibiller.onBillerReady += onBillerReady;

		Unibiller.Initialise(null);
		// Keeps the localization object alive across scenes, like this one.
		DontDestroyOnLoad(LanguageManager.Instance.gameObject);
	}
	void onBillerReady(UnibillState state) {
		Debug.Log("onBillerReady:" + state);
	}
	string _bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
	string _interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// The four methods below look this up lazily by the name "Target Point". The scene needs an
	/// object with that name and a TargetPointScript, or the lookup fails.
	/// </summary>
	public TargetPointScript targetPoint;

	public float GetTargetXPos()
	{
		if (targetPoint == null)
		{
			targetPoint = GameObject.Find("Target Point").GetComponent<TargetPointScript>();
		}
		return targetPoint.transform.position.x;
	}

	public float GetRollbackDistance()
	{
		if (targetPoint == null)
		{
			targetPoint = GameObject.Find("Target Point").GetComponent<TargetPointScript>();
		}
		return targetPoint.rollback;
	}

	/// <summary>
	/// Adds x and rollback. For example, after a shift of 1200, x = 34.5 plus rollback = 1200 gives
	/// 1234.5, the same total as before the shift.
	/// </summary>
	public float GetTotalDistance()
	{
		if (targetPoint == null)
		{
			targetPoint = GameObject.Find("Target Point").GetComponent<TargetPointScript>();
		}
		return targetPoint.transform.position.x+targetPoint.rollback;
	}

	/// <summary>
	/// Moves toRollback separately from the player, so passing the player here would shift it
	/// twice.
	/// </summary>
	public void _Rollback ( GameObject toRollback)
	{
		if (targetPoint == null)
		{
			targetPoint = GameObject.Find("Target Point").GetComponent<TargetPointScript>();
		}

		
		// Rollback shifts by whole hundreds of the target point's x, truncated toward zero: at x =
		// 1234.5, shift = 1200 and the target ends near 34.5. Below 100 nothing moves.
		int shift = (int)(targetPoint.transform.position.x/100);
		shift*=100;

		// Transform.position returns a copy, so the shifted vector has to be written back.
		Vector3 pos = player.transform.position;
		pos.x-=shift;


		player.transform.position = pos;


		// rollback accumulates every shift, so GetTotalDistance (x plus rollback) stays continuous
		// across shifts. Every object moved here must move by the same shift or it drifts relative to
		// the track.
		targetPoint.rollback+=shift;

		// The player, target point, passed object, next platform distance, last platform, pickups
		// and boss all shift together; leaving one out opens a gap of shift units between it and the
		// rest.
		targetPoint.transform.Translate((Vector3.left *shift), Space.World);
		toRollback.transform.Translate((Vector3.left *shift), Space.World);

		// Looks up the platform controller by name on every call.
		PlatformControllerScript ps= GameObject.Find("PlatformControllerObject").GetComponent<PlatformControllerScript>();
		// This distance lives in the same x space as the track: with a shift of 1200, a value of
		// 1500 becomes 300.
		ps.nextPlatformDist-=shift;
		// lastPlat may be unset or destroyed, and the Unity object test skips it in that case.
		if (ps.lastPlat)
		{
			ps.lastPlat.transform.Translate((Vector3.left *shift), Space.World);
		}
		// The pooler moves the pooled pickups and the boss by the same shift.
		ObjectPooler.main._RollPickupsBack(shift);
		ObjectPooler.main._RollBossBack(shift);
	}
	// Let's implement basic load and save functions
	public void SaveGame() {
		// The keys here must match the ones LoadGame reads. Bools are stored as 1 or 0.
		// MissionController.main, AchievementController.main and CustomizeController.main must all
		// exist when this runs.
		PlayerPrefs.SetInt("HighestScore", highestScore);
		PlayerPrefs.SetInt("TotalDreams", totalDreams);
		PlayerPrefs.SetInt("LifetimeDreams", lifetimeDreams);
		PlayerPrefs.SetInt("TotalGems", totalGems);
		PlayerPrefs.SetInt("TotalKills", totalKills);
		PlayerPrefs.SetInt("TotalBossKills", totalBossKills);
		PlayerPrefs.SetInt("AdWatchCount", adWatchCount);
		PlayerPrefs.SetFloat("SoundVolume", soundVolume);
		PlayerPrefs.SetInt("MusicPause", musicPause?1:0);
		PlayerPrefs.SetInt("dailyConsecutives", dailyConsecutives);
		PlayerPrefs.SetInt("lastDailyDay", lastDailyDay);
		PlayerPrefs.SetInt("spinnerSpins", SpinnerSpins);
		PlayerPrefs.SetInt("spinnerAdsWatched", spinnerAdsWatched);
		PlayerPrefs.SetInt("earlySpins", earlySpins);
		PlayerPrefs.SetInt("earlyPrize", earlyPrize);
		PlayerPrefs.SetInt("sharedFB", sharedFB?1:0);
		PlayerPrefs.SetInt("runsTotal", runsTotal);
		PlayerPrefs.SetInt("runsSkipped", runsSkipped);
		PlayerPrefs.SetInt("nextReview", nextReview);

		PlayerPrefs.SetInt("armour1", armour1.count);
		PlayerPrefs.SetInt("armour2", armour2.count);
		PlayerPrefs.SetInt("magnet", magnet.count);
		PlayerPrefs.SetInt("distance1", distance1.count);
		PlayerPrefs.SetInt("distance2", distance2.count);
		PlayerPrefs.SetInt("revive", revive.count);

		PlayerPrefs.SetString("ShownTutorials",ShownTutorials);

		PlayerPrefs.SetInt("MissionNum", MissionController.main.currentMissionNum);
		PlayerPrefs.SetInt("MissionPreviousNum", MissionController.main.previousMissionNum);
		PlayerPrefs.SetInt("MissionCycleDay", MissionController.main.currentCycleDay);
		PlayerPrefs.SetInt("MissionLastDayComplete", MissionController.main.lastDayComplete);
		PlayerPrefs.SetInt("MissionLastDayPlayed", MissionController.main.lastDayPlayed);
		PlayerPrefs.SetInt("MissionCanGenerateNewMission", MissionController.main.CanGenerateNewMission?1:0);
		PlayerPrefs.SetInt("MissionComplete", MissionController.main.missionComplete?1:0);
		PlayerPrefs.SetFloat("MissionCurrentGoal", MissionController.main.currentGoal);

		// Powerup levels
		for (int i = 0; i < powerupUpgrades.Length; i++)
		{
			PlayerPrefs.SetInt("Upgrade" + i, powerupUpgrades[i].level);
		}
		// Customization swapping
		for (int i = 0; i < modelItemSelection.Length; i++)
		{
			for (int j = 0; j < modelItemSelection[i].Length; j++)
			{
				// Builds the key from the name followed by i and j as digits: model 1, slot 2
				// gives "modelItemSelection12".
				PlayerPrefs.SetInt("modelItemSelection" + i + j, modelItemSelection[i][j]);
			}
		}

		// Save achievement stuff
		PlayerPrefs.SetFloat("AchievementDistance", AchievementController.main.cumulativeDistance);
		PlayerPrefs.SetInt("AchievementRocketBoots", AchievementController.main.cumulativeRocketBoots);
		PlayerPrefs.SetInt("AchievementMagnets", AchievementController.main.cumulativeMagnets);
		PlayerPrefs.SetInt("AchievementRevives",AchievementController.main.cumulativeRevives);
		PlayerPrefs.SetInt("AchievementMeteorSlams",AchievementController.main.cumulativeMeteorSlams);
		PlayerPrefs.SetInt("AchievementReflects",AchievementController.main.cumulativeReflects);
		PlayerPrefs.SetInt("AchievementConeKills",AchievementController.main.cumulativeConeKills);
		PlayerPrefs.SetInt("AchievementStyle",AchievementController.main.cumulativeStyle);
		for (int i =0; i<AchievementController.main.achievementList.Length;i++)
		{
			PlayerPrefs.SetInt("AchievementComplete" + i, AchievementController.main.achievementList[i].complete?1:0);
			PlayerPrefs.SetInt("AchievementCount" + i, AchievementController.main.achievementList[i].count);
			PlayerPrefs.SetInt("AchievementActive" + i, AchievementController.main.achievementList[i].active?1:0);
		}

		// When the singleton is set up, main is this instance.
		PlayerPrefs.SetInt("PickedHat", main.hatPicked);
		PlayerPrefs.SetInt("PickedArms", main.armingPicked);
		PlayerPrefs.SetInt("PickedLegs", main.leggingPicked);
		PlayerPrefs.SetInt("PickedSword", main.swordPicked);
		PlayerPrefs.SetInt("PickedSkin", main.skinPicked);
		PlayerPrefs.SetInt("PickedModel", main.modelPicked);
		// Unlock flags
		for (int itemType = 1; itemType <= 5; itemType++) {
			for (int i = 1; i < CCItem(itemType).Length; i++) {
				PlayerPrefs.SetInt(CCItem(itemType)[i].ID.ToString(), (CCItem(itemType)[i].unlocked ? 1 : 0));
			}
		}

		// Per-model skin lists skip index 0 in the same way.
		for (int i = 0; i < CustomizeController.main.skins.Count; i++)
		{
			for (int j = 1; j < CustomizeController.main.skins[i].skins.Count; j++)
			{
				PlayerPrefs.SetInt(CustomizeController.main.skins[i].skins[j].ID.ToString(), (CustomizeController.main.skins[i].skins[j].unlocked ? 1 : 0));
			}
		}

		PlayerPrefs.Save();
	}


	/// <summary>
	/// Each read has a default that applies on a fresh install. The method also pushes values into
	/// other systems: it sets AudioListener.volume, pauses or resumes music, and sets up the
	/// current mission.
	/// </summary>
	public void LoadGame() {
		ShownTutorials = PlayerPrefs.GetString("ShownTutorials", "");
		// Substring checks only: any saved string containing "Upgrade" anywhere sets
		// UpgradesTutorialShown.
		ShopTutorialShown = ShownTutorials.Contains("Shop") ? true : false;
		UpgradesTutorialShown  = ShownTutorials.Contains("Upgrade") ? true : false;
		BoostTutorialShown  = ShownTutorials.Contains("Boost") ? true : false;

		highestScore = PlayerPrefs.GetInt("HighestScore", 0);
		// This goes through the totalDreams setter, so on a fresh load from 0 the saved balance is
		// also added to lifetimeDreams; a saved lifetime total then takes its place.
		totalDreams = PlayerPrefs.GetInt("TotalDreams", 0);
		lifetimeDreams = PlayerPrefs.GetInt("LifetimeDreams", lifetimeDreams);
		totalGems = PlayerPrefs.GetInt("TotalGems", 0);
		totalKills = PlayerPrefs.GetInt("TotalKills", 0);
		totalBossKills = PlayerPrefs.GetInt("TotalBossKills", 0);
		adWatchCount = PlayerPrefs.GetInt("AdWatchCount", 0);
		SpinnerSpins = PlayerPrefs.GetInt("spinnerSpins", 0);
		spinnerAdsWatched = PlayerPrefs.GetInt("spinnerAdsWatched", 0);
		earlySpins = PlayerPrefs.GetInt("earlySpins", 0);
		earlyPrize = PlayerPrefs.GetInt("earlyPrize", 0);
		soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);

		// Applies the saved volume at once as well as storing it.
		AudioListener.volume = soundVolume;
		musicPause = PlayerPrefs.GetInt("MusicPause", 0)==1?true:false;
		if (musicPause)
		{
			AudioController.main.PauseMusic();
		}
		else
		{
			AudioController.main.ResumeMusic();
		}
		dailyConsecutives = PlayerPrefs.GetInt("dailyConsecutives", 0);
		lastDailyDay = PlayerPrefs.GetInt("lastDailyDay", -2);
		sharedFB = PlayerPrefs.GetInt("sharedFB", 0)==1?true:false;
		runsTotal = PlayerPrefs.GetInt("runsTotal", 0);
		runsSkipped = PlayerPrefs.GetInt("runsSkipped", 0);
		nextReview = PlayerPrefs.GetInt("nextReview", 10);


		MissionController.main.currentMissionNum = PlayerPrefs.GetInt("MissionNum", 0);
		// setupNewMission runs with the saved mission number before the other mission fields are
		// read. Any of those fields it sets are then replaced by the saved values loaded next.
		MissionController.main.setupNewMission(MissionController.main.currentMissionNum);
		MissionController.main.previousMissionNum = PlayerPrefs.GetInt("MissionPreviousNum", 0);
		MissionController.main.currentCycleDay = PlayerPrefs.GetInt("MissionCycleDay", 0);
		MissionController.main.lastDayComplete = PlayerPrefs.GetInt("MissionLastDayComplete", 0);
		MissionController.main.lastDayPlayed = PlayerPrefs.GetInt("MissionLastDayPlayed", 0);
		MissionController.main.CanGenerateNewMission = PlayerPrefs.GetInt("MissionCanGenerateNewMission", 0)==1?true:false;
		MissionController.main.missionComplete = PlayerPrefs.GetInt("MissionComplete", 0)==1?true:false;
		MissionController.main.currentGoal = PlayerPrefs.GetFloat("MissionCurrentGoal", 0);
		loginDay = PlayerPrefs.GetInt("DailyLoginDay", 0);

		armour1.count = PlayerPrefs.GetInt("armour1", 0);
		armour2.count = PlayerPrefs.GetInt("armour2", 0);
		magnet.count = PlayerPrefs.GetInt("magnet", 0);
		distance1.count = PlayerPrefs.GetInt("distance1", 0);
		distance2.count = PlayerPrefs.GetInt("distance2", 0);
		revive.count = PlayerPrefs.GetInt("revive", 0);


		for (int i = 0; i < powerupUpgrades.Length; i++)
		{
			powerupUpgrades[i].level = PlayerPrefs.GetInt("Upgrade" + i, 0);
		}
		for (int i = 0; i < modelItemSelection.Length; i++)
		{
			for (int j = 0; j < modelItemSelection[i].Length; j++)
			{
				// The current value serves as the default, so a missing key keeps the value Awake
				// set.
				modelItemSelection[i][j] = PlayerPrefs.GetInt("modelItemSelection" + i + j, modelItemSelection[i][j]);
			}
		}

		// Load achievement stuff
		AchievementController.main.cumulativeDistance = PlayerPrefs.GetFloat("AchievementDistance", 0);
		AchievementController.main.cumulativeRocketBoots = PlayerPrefs.GetInt("AchievementRocketBoots", 0);
		AchievementController.main.cumulativeMagnets = PlayerPrefs.GetInt("AchievementMagnets", 0);
		AchievementController.main.cumulativeRevives = PlayerPrefs.GetInt("AchievementRevives", 0);
		AchievementController.main.cumulativeMeteorSlams = PlayerPrefs.GetInt("AchievementMeteorSlams", 0);
		AchievementController.main.cumulativeReflects = PlayerPrefs.GetInt("AchievementReflects", 0);
		AchievementController.main.cumulativeConeKills = PlayerPrefs.GetInt("AchievementConeKills", 0);
		AchievementController.main.cumulativeStyle = PlayerPrefs.GetInt("AchievementStyle", 0);
		for (int i =0; i<AchievementController.main.achievementList.Length;i++)
		{
			AchievementController.main.achievementList[i].complete =  PlayerPrefs.GetInt("AchievementComplete" + i, 0)==1?true:false;
			AchievementController.main.achievementList[i].count = PlayerPrefs.GetInt("AchievementCount" + i, 0);
			// On a fresh install, achievements 0, 3, 6 and so on start active and the others start
			// inactive. Once a flag has been saved, the saved value is used instead.
			if (i%3==0)
			{
				AchievementController.main.achievementList[i].active = PlayerPrefs.GetInt("AchievementActive" + i, 1)==1?true:false;

			}
			else
			{
				AchievementController.main.achievementList[i].active = PlayerPrefs.GetInt("AchievementActive" + i, 0)==1?true:false;

			}
		}


		// These defaults match the row Awake puts in modelItemSelection.
		main.hatPicked = PlayerPrefs.GetInt("PickedHat", 0);
		main.armingPicked = PlayerPrefs.GetInt("PickedArms", 1000);
		main.leggingPicked = PlayerPrefs.GetInt("PickedLegs", 2000);
		main.swordPicked = PlayerPrefs.GetInt("PickedSword", 3000);
		main.skinPicked = PlayerPrefs.GetInt("PickedSkin", 5000);
		main.modelPicked = PlayerPrefs.GetInt("PickedModel", 0);
		for (int itemType = 1; itemType <= 5; itemType++)
		{
			for (int i = 1; i < CCItem(itemType).Length; i++)
			{
				// An item with no saved key loads as locked.
				CCItem(itemType)[i].unlocked = (PlayerPrefs.GetInt(CCItem(itemType)[i].ID.ToString(), 0) == 1);
			}
		}
		for (int i = 0; i < CustomizeController.main.skins.Count; i++)
		{
			for (int j = 1; j < CustomizeController.main.skins[i].skins.Count; j++)
			{
				CustomizeController.main.skins[i].skins[j].unlocked = (PlayerPrefs.GetInt(CustomizeController.main.skins[i].skins[j].ID.ToString(), 0) == 1);
			}
		}
	}

	/// <summary>
	/// Returns null for any itemType outside 1 to 5. ToArray builds a new array on each call, so the
	/// loops above rebuild it several times per item.
	/// </summary>
	CustomizeController.CustomizeObject[] CCItem(int itemType)
	{
		switch (itemType){
			case 1:
				return CustomizeController.main.hats.ToArray();
			case 2:
				return CustomizeController.main.armings.ToArray();
			case 3:
				return CustomizeController.main.leggings.ToArray();
			case 4:
				return CustomizeController.main.swords.ToArray();
			case 5:
				return CustomizeController.main.models.ToArray();
		}
		return null;
	}

	/// <summary>
	/// Returns true and sets setBonusActive when the worn full set grants a bonus. A setType of -1
	/// skips everything except the reset. All suit modifiers are cleared first, so switching sets
	/// never leaves an earlier bonus behind. Only models 0 and 1 have bonuses, for set types 3 to
	/// 9. The analytics event is recorded for any setType other than -1, even when no bonus
	/// matched, in which case it carries only itemType.
	/// </summary>
	public bool UpdateGearBonus()
	{
		bool bonusActive = false;
		//check gear bonus stuff
		int setType = CustomizeController.main.GetFullSet();
		// This method only resets suitArmorDuration, suitArmorDelay, suitDreamMult, suitSlam and
		// the two NoStack fields to zero. It sets the others when a set matches.
		suitWallBurst = false;
		suitStartArmor = 0;
		suitPermMagnet = 0;
		suitDeflection = 0;
		suitMagnetDuration = 0;
		suitMagnetRange = 0;
		suitDash = 0;
		suitArmorDuration = 0;
		suitArmorDelay = 0;
		suitDreamMult  = 0;
		suitSlam = 0;
		suitMagnetRangeNoStack = 0;
		suitDeflectNoStack = 0;
		if (setType != -1)
		{
			DeltaDNA.EventBuilder setBonusParams = new DeltaDNA.EventBuilder().AddParam("itemType","SetBonus");
			// For model 0, set 4 gives magnet range, sets 6 and 8 give deflection, and set 9 gives
			// magnet range plus duration.
			if (modelPicked == 0 )
			{
				if (setType == 3)
				{
					suitStartArmor = 1;
					setBonusParams.AddParam("itemName", "Armor");
					bonusActive = true;

				}
				if (setType == 4)
				{
					suitMagnetRange = 1;
					setBonusParams.AddParam("itemName", "Magnet Range");
					bonusActive = true;
				}
				if (setType == 5)
				{
					suitWallBurst = true;
					setBonusParams.AddParam("itemName", "Wall Burst");
					bonusActive = true;
				}
				if (setType == 6)
				{
					suitDeflection = 1;
					setBonusParams.AddParam("itemName", "Armor Delection");
					bonusActive = true;
				}
				if (setType == 7)
				{
					suitPermMagnet = 1;
					setBonusParams.AddParam("itemName", "Permanent Magnet");
					bonusActive = true;
				}


				if (setType == 8)
				{
					suitDeflection = 1;
					setBonusParams.AddParam("itemName", "Armor Deflection");
					bonusActive = true;
				}
				if (setType == 9) // Magnet Duration Range
				{
					suitMagnetRange = 1;
					suitMagnetDuration = 1;
					setBonusParams.AddParam("itemName", "Magnet: Range, Duration");
					bonusActive = true;
				}

			}
			else if (modelPicked == 1)
			{
				if (setType == 3)
				{
					suitStartArmor = 1;
					setBonusParams.AddParam("itemName", "Armor");
					bonusActive = true;

				}
				if (setType == 4)
				{
					suitDash = 1;
					setBonusParams.AddParam("itemName", "Dash");
					bonusActive = true;
				}
				if (setType == 5)
				{
					suitWallBurst = true;
					setBonusParams.AddParam("itemName", "Wall Burst");
					bonusActive = true;
				}
				if (setType == 6)
				{
					suitDeflection = 1;
					setBonusParams.AddParam("itemName", "Deflection");
					bonusActive = true;
				}
				if (setType == 7)
				{
					
					suitPermMagnet = 1;
					setBonusParams.AddParam("itemName", "Permanent Magnet");
					bonusActive = true;
				}
				if (setType == 8) // Magnet Duration Range
				{
					suitMagnetRange = 1;
					suitMagnetDuration = 1;
					setBonusParams.AddParam("itemName", "Magnet: Range, Duration");
					bonusActive = true;
				}
				if (setType == 9) // Deflection Start Armor
				{ 
					suitDeflection = 1;
					suitStartArmor = 1;
					setBonusParams.AddParam("itemName", "Armor: Start Armor, Deflection");
					bonusActive = true;

				}
			}
			// The event goes out after the branches, so it holds at most one itemName.
			DeltaDNA.DDNA.Instance.RecordEvent("setBonusActive", setBonusParams);
		}
		setBonusActive = bonusActive;
		return bonusActive;
	}
	/// <summary>
	/// Adds the suit modifier for index i to the bought level, with no clamp: level 5 of dash plus
	/// suitDash 1 gives 6. i must be a valid index into powerupUpgrades.
	/// </summary>
	public int GetPowerUpLevel(int i)
	{
		int result = 0;
		result+= powerupUpgrades[i].level;
		//Bonus Mods
		if (i==0)
		{
			result+= suitDreamMult;
		}
		else if (i==1)
		{
			result+= suitMagnetRange;
			// For magnet range and deflection, the NoStack value acts as a floor rather than an
			// addition. With level 2, a bonus of 0 and a NoStack value of 4, the result is 4; with
			// a NoStack value of 1 it stays 2.
			if (result<suitMagnetRangeNoStack)
			{
				result = suitMagnetRangeNoStack;
			}
		}
		else if (i==2)
		{
			result+= suitMagnetDuration;
		}
		else if (i==3)
		{
			result+= suitDash;
		}
		else if (i==4)
		{
			result+= suitArmorDelay;
		}
		else if (i==5)
		{
			result+= suitArmorDuration;
		}
		else if (i==6)
		{
			result+= suitDeflection;
			if (result<suitDeflectNoStack)
			{
				result = suitDeflectNoStack;
			}
		}
		else if (i==7)
		{
			result+= suitSlam;
		}
		return result;
	}
	public float GetPowerUpPower(int i)
	{
		// Clamps the combined level to the table. For magnet range at level 5 plus 1, the level 6
		// becomes 5 and the result is 11. For shield at level 2, the result is 18.
		return powerupUpgrades[i].powerupLevels[Mathf.Clamp(GetPowerUpLevel(i), 0, powerupUpgrades[i].powerupLevels.Length-1)];
	}
	public float GetPowerUpPower(int i, int level)
	{
		// Uses neither the suit bonus nor a clamp, so level must be between 0 and 5 for these
		// tables or the array index throws.
		return powerupUpgrades[i].powerupLevels[level];
	}


	/// <summary>
	/// Losing focus saves everything and records a "gameEnded" event with lifetime dreams, current
	/// dreams, gems and ad count.
	/// </summary>
	void OnApplicationFocus(bool isFocused)
	{
		if (!isFocused)
		{
			SaveGame();
			DeltaDNA.EventBuilder endGamePARAM = new DeltaDNA.EventBuilder().AddParam("lifetimeCoins",lifetimeDreams).AddParam("totalCoins",totalDreams).AddParam("totalGems",totalGems).AddParam("adsWatched",adWatchCount);
			DeltaDNA.DDNA.Instance.RecordEvent("gameEnded", endGamePARAM);	
		}
	}

	void OnApplicationPause(bool paused)
	{
		// Pausing does the same save and event as losing focus.
		if (paused)
		{
			SaveGame();
			DeltaDNA.EventBuilder endGamePARAM = new DeltaDNA.EventBuilder().AddParam("lifetimeCoins",lifetimeDreams).AddParam("totalCoins",totalDreams).AddParam("totalGems",totalGems).AddParam("adsWatched",adWatchCount);
			DeltaDNA.DDNA.Instance.RecordEvent("gameEnded", endGamePARAM);
		}
	}
	void OnApplicationQuit()
	{
		// Quitting saves and records the same event.
		SaveGame();
		DeltaDNA.EventBuilder endGamePARAM = new DeltaDNA.EventBuilder().AddParam("lifetimeCoins",lifetimeDreams).AddParam("totalCoins",totalDreams).AddParam("totalGems",totalGems).AddParam("adsWatched",adWatchCount);
		DeltaDNA.DDNA.Instance.RecordEvent("gameEnded", endGamePARAM);
	}

}
