/*
 * Runs one daily mission at a time. setNewDailyDay moves the five-day reward cycle forward and
 * calls setupNewMission, which picks a random entry of missionList. Gameplay code then reports
 * events through EnemyKilled, CoinCollected, Distance, Death, Transition and the other handlers.
 * Each handler compares currentMissionNum with a fixed index, so the order of missionList is what
 * ties each mission to its counting rule. Progress lives in currentGoal, and reaching the target
 * calls CompleteCurrentMission, which grants the cycle day's reward, marks the day done and shows
 * the popup; missionComplete then stops every handler until the next mission is set up.
 */
using UnityEngine;
using System;

public class MissionController : MonoBehaviour 
{
	/// <summary>
	/// The mission current before the last pick; -1 until a pick or a load sets it.
	/// </summary>
	public int previousMissionNum  = -1;
	/// <summary>
	/// Set to the first instance in Awake; other scripts reach the mission state through it.
	/// </summary>
	public static MissionController main;

	/// <summary>
	/// Holds the localization keys shown for a mission and its targets; baseTarget is the count or
	/// distance to reach, and baseTarget2 is read only by the mission at index 8 as its upper
	/// distance.
	/// </summary>
	[System.Serializable]
	public class MissionClass
	{
		public string missionName = "None";
		public string missionText = "None";

		public bool active = false;
		public int requiredMission = 0;

		public int baseTarget = 0;
		public int baseTarget2 = 0;
	
		public MissionClass(string missionName, string missionText, int baseTarget, int baseTarget2 = 0)
		{
			this.missionName = missionName;
			this.missionText = missionText;
			this.baseTarget = baseTarget;
			this.baseTarget2 = baseTarget2;
		}
	}
	
	public enum MissionRewards{COINS1, COINS2, COINS3, COINS4, COINS5, GEM, BOOST};

	/// <summary>
	/// Not serialized, so a scene or prefab can't override this list, and the indices the handlers
	/// below test always match this order.
	/// </summary>
	[System.NonSerialized]
	public MissionClass[] missionList = new MissionClass[]{
		new MissionClass("Mission.KillConeTroopers", "Mission.KillConeTroopersText",
						 10, 0 ),			

		new MissionClass("Mission.CollectCoins", "Mission.CollectCoinsText",
						 500, 0 ),		
		
		new MissionClass("Mission.CollectLargeCoins", "Mission.CollectLargeCoinsText",
						 5, 0 ),
							
		new MissionClass("Mission.CollectArmour", "Mission.CollectArmourText",
						 3, 0 ),
							
		new MissionClass("Mission.RunPastDistance", "Mission.RunPastDistanceText",
						 1500, 0 ),			
		
		new MissionClass("Mission.SpikeDeathDistance", "Mission.SpikeDeathDistanceText",
						 1500, 0 ),		
		
		new MissionClass("Mission.ConeDeathDistance", "Mission.ConeDeathDistanceText",
						 1500, 0 ),

		new MissionClass("Mission.AvoidCone", "Mission.AvoidConeText",
						 1000, 0 ),			
		
		new MissionClass("Mission.EndRoundBetween", "Mission.EndRoundBetweenText",
						 1000, 1500 ),
			
		new MissionClass("Mission.AbsorbSA2", "Mission.AbsorbSA2Text",
						 1, 0 ),						
		
		new MissionClass("Mission.BreakWalls", "Mission.BreakWallsText",
						 3, 0 ),

		new MissionClass("Mission.ReachSA1", "Mission.ReachSA1Text",
						 1, 0 ),			

		new MissionClass("Mission.ReachSA2", "Mission.ReachSA2Text",
						 2, 0 ),
			
		new MissionClass("Mission.GroundSlamCones", "Mission.GroundSlamConesText",
						 5, 0 ),	
			
		new MissionClass("Mission.AvoidCoins", "Mission.AvoidCoinsText",
						 500, 0 ),
			
		new MissionClass("Mission.CollectMagnets", "Mission.CollectMagnetsText",
						 3, 0 ),
			
		new MissionClass("Mission.CollectRocketBoots", "Mission.CollectRocketBootsText",
						 3, 0 ),
			
		new MissionClass("Mission.MagnetCollect", "Mission.MagnetCollectText",
						 100, 0 )
	};
	
	/// <summary>
	/// Index into missionList that every progress handler compares against; it starts at 0, the
	/// same entry Start assigns to currentMission.
	/// </summary>
	public int currentMissionNum;
	public MissionClass currentMission;
	/// <summary>
	/// Position 0 to 4 in the reward cycle; UnlockReward and getDailyRewardString both choose the
	/// reward from it.
	/// </summary>
	public int currentCycleDay;
	/// <summary>
	/// Equal to lastDayPlayed only when the mission of the last day played was completed, which is
	/// what lets setNewDailyDay continue the cycle.
	/// </summary>
	public int lastDayComplete;
	public int lastDayPlayed;
	
	/// <summary>
	/// Midnight at the start of the day after the one passed to setNewDailyDay.
	/// </summary>
	public DateTime MissionStart;
	
	public bool CanGenerateNewMission = false;
	
	public GUISkin missionIcons;
	
	float distance;
	
	public bool missionComplete = false;
	/// <summary>
	/// Per-mission progress: a count for counting missions, the distance itself for index 4, and 0,
	/// 1 or 2 used as a passed-distance flag for indices 5, 6, 7, 8 and 14.
	/// </summary>
	public float currentGoal = 0;



	void Start ()
	{
		currentMission = missionList[0];  
	}
	
	
	/// <summary>
	/// Keeps a single instance across scene loads: the first one becomes main and survives loading,
	/// and any later copy destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if (main == null)
		{
			main = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Acts only when the day number has moved forward; calling again with the same or an earlier
	/// day changes nothing, so the mission is not rerolled within a day.
	/// </summary>
	public void setNewDailyDay(int day, DateTime dt)
	{	
		if (lastDayPlayed != day)
		{
			if (day > lastDayPlayed)
			{
				// Example: cycle day 4 completed yesterday goes to 5 and wraps to 0; cycle day 2
				// with yesterday left incomplete also drops to 0.
				if (lastDayPlayed == lastDayComplete)  // completed day before, so go the the next day.
				{
					currentCycleDay += 1;
	
					if (currentCycleDay > 4)
					{
						currentCycleDay = 0;
					}
				}
				else // not completed day before.. start new cycle.
				{
					currentCycleDay = 0;
				}
				
				lastDayPlayed = day;
				// Only the year, month and day of dt are used, so the time of day is dropped.
				MissionStart = dt.Date.AddDays(1);
				
				setupNewMission();
			}
		}
	}

	
	/// <summary>
	/// Grants the reward before setting missionComplete, and copies lastDayPlayed into
	/// lastDayComplete so that the next setNewDailyDay advances the cycle instead of restarting it.
	/// </summary>
	public void CompleteCurrentMission()
	{
		UnlockReward();
		
		missionComplete = true;
		lastDayComplete = lastDayPlayed;
		
		MenuGUI.main.ShowMissionComplete(SmartLocalization.LanguageManager.Instance.GetTextValue(currentMission.missionName) + "\n", Resources.Load<Texture2D>("checkmark"));
	}
	
	public void setupNewMission()
	{
		// previousMissionNum takes the mission that is current before this pick, and the pick
		// rerolls until it differs from it; with a single entry in missionList, the loop would
		// never end.
		previousMissionNum = currentMissionNum;
		bool missionFound = false;
		int missionNumber = 0;
		
		while (!missionFound)
		{
			missionNumber = UnityEngine.Random.Range(0, missionList.Length);
			
			if (missionNumber != previousMissionNum)
			{
				missionFound = true;
			}
		}

		// Progress and the completion flag are reset so the handlers start counting the new
		// mission from zero.
		currentGoal = 0;

		missionComplete = false;
		
		currentMissionNum = missionNumber;
		currentMission = missionList[missionNumber];
		
		// Clears the flag on GameController.main, not the field of the same name in this class.
		GameController.main.CanGenerateNewMission = false;

                // Reports the start of the new mission to DeltaDNA under its localization key.
                DeltaDNA.DDNA.Instance.RecordEvent("missionStart",
			                        	new DeltaDNA.EventBuilder()
			                        	.AddParam("missionName", currentMission.missionName)
		                        		);
	}
	
	/// <summary>
	/// Only swaps the mission object; currentMissionNum, currentGoal and missionComplete stay
	/// unchanged, and the handlers below still go by currentMissionNum.
	/// </summary>
	public void setupNewMission(int mission)
	{
		currentMission = missionList[mission];
	}
	
	/// <summary>
	/// Clears progress at the start of each run for indices 5, 6, 7, 8 and 14, whose goal must be
	/// met within one run; the counting missions keep their progress across runs.
	/// </summary>
	public void newRun()
	{
		if (currentMissionNum == 5)
		{
			currentGoal = 0;
		}
		if (currentMissionNum == 6)
		{
			currentGoal = 0;
		}
		if (currentMissionNum == 7)
		{
			currentGoal = 0;
		}
		if (currentMissionNum == 8)
		{
			currentGoal = 0;
		}
		if (currentMissionNum == 14)
		{
			currentGoal = 0;
		}
	}
	
	/// <summary>
	/// Integer percentage of currentGoal over baseTarget, truncated: 250 of 500 coins gives 50 and
	/// 499 gives 99, while a completed mission always reads 100.
	/// </summary>
	public int GetPercentageComplete()
	{
		if (!missionComplete)
		{
			return (int) (100.0f*(currentGoal/currentMission.baseTarget));
		}
		else
		{
			return 100;
		}
	}
	
	public void ResetCyle()
	{
		currentCycleDay = 0;
	}
	
	/// <summary>
	/// Text for the reward UnlockReward grants on the current cycle day: 500, 600, 700 or 800 coins
	/// for days 0 to 3, the mystery box for day 4, and an empty string for any other value.
	/// </summary>
	public string getDailyRewardString()
	{
		string rewardString = string.Empty;
		
		if (currentCycleDay == 0)
		{
			rewardString = "500 " + SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Coins");
		}
		if (currentCycleDay == 1)
		{
			rewardString = "600 " + SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Coins");
		}
		if (currentCycleDay == 2)
		{
			rewardString = "700 " + SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Coins");
		}
		if (currentCycleDay == 3)
		{
			rewardString = "800 " + SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Coins");
		}
		if (currentCycleDay == 4)
		{
			rewardString = SmartLocalization.LanguageManager.Instance.GetTextValue("Word.MysteryBox");
		}
		
		return rewardString;
	}
	
	/// <summary>
	/// Days 0 to 3 pay 500 coins plus 100 per cycle day; each branch both queues a Reward entry for
	/// display and adds the amount to the totals directly.
	/// </summary>
	public void UnlockReward()
	{
		if (currentCycleDay == 0)
		{
			GameController.main.rewards.Enqueue(new GameController.Reward(500, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyCoins")));
			GameController.main.totalDreams += 500;
			
			RecordMissionComplete("Coins", "Basic Currency", 500);
		}
		if (currentCycleDay == 1)
		{
			GameController.main.rewards.Enqueue(new GameController.Reward(600, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyCoins")));
			GameController.main.totalDreams += 600;
			
			RecordMissionComplete("Coins", "Basic Currency", 600);
		}
		if (currentCycleDay == 2)
		{
			GameController.main.rewards.Enqueue(new GameController.Reward(700, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyCoins")));
			GameController.main.totalDreams += 700;
			
			RecordMissionComplete("Coins", "Basic Currency", 700);
		}
		if (currentCycleDay == 3)
		{
			GameController.main.rewards.Enqueue(new GameController.Reward(800, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyCoins")));
			GameController.main.totalDreams += 800;
			
			RecordMissionComplete("Coins", "Basic Currency", 800);
		}

		if (currentCycleDay == 4)
		{
			// Random.Range with ints excludes the upper bound, so the roll is 0 to 99. A roll of
			// 91 to 99 (9 in 100) tries an item, 71 to 90 gives a gem, 51 to 70 a boost pack, and
			// 0 to 50 gives 1000 coins.
			int randomReward = UnityEngine.Random.Range(0,100);
			
			if (randomReward > 90)
			{
				// Items are tried in a fixed order: hat, arm, leg, skin, weapon. The first one
				// still locked is unlocked, and each later search runs only if nothing was
				// unlocked yet.
				bool itemGotUnlocked = false;
				
				for (int i = 0; i < CustomizeController.main.hats.Count; i++)
				{
					if (CustomizeController.main.hats[i].ID == 11 && CustomizeController.main.hats[i].unlocked == false)  //Astronaut Helmet
					{
						itemGotUnlocked = true;
						CustomizeController.main.hats[i].unlocked = true;
						
						GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                        -1,
                                                        5,
                                                        SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyHat")));
						
						RecordMissionComplete("Astronaut Hat", "Item", 1);
						
						break;
					}
				}
				if (itemGotUnlocked == false)
				{
					for (int i = 0; i < CustomizeController.main.armings.Count; i++)
					{
						if (CustomizeController.main.armings[i].ID == 1006 && CustomizeController.main.armings[i].unlocked == false)  //Astronaut Gloves
						{
							itemGotUnlocked = true;
							CustomizeController.main.armings[i].unlocked = true;
							
							GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                            -1,
                                                            8,
                                                            SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyArm")));
							
							RecordMissionComplete("Astronaut Glove", "Item", 1);
							
							break;
						}
					}
				}
				if (itemGotUnlocked == false)
				{
					for (int i = 0; i < CustomizeController.main.leggings.Count; i++)
					{
						if (CustomizeController.main.leggings[i].ID == 2007 && CustomizeController.main.leggings[i].unlocked == false) //Astronaut Pants
						{
							itemGotUnlocked = true;
							CustomizeController.main.leggings[i].unlocked = true;
							
							GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                                -1,
		                                                        6,
                                                                SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyLeg")));
							
							RecordMissionComplete("Astronaut Legs", "Item", 1);
							
							break;
						}
					}
				}
				if (itemGotUnlocked == false)
				{				
					// Only the inner skins list at index 1 of skins is searched.
					for (int i = 0; i < CustomizeController.main.skins[1].skins.Count; i++)
					{
						if (CustomizeController.main.skins[1].skins[i].ID == 6003 && CustomizeController.main.skins[1].skins[i].unlocked == false)
						{
							itemGotUnlocked = true;
							CustomizeController.main.skins[1].skins[i].unlocked = true;
							
							GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                            -1,
                                                            7,
                                                            SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailySkin")));
							
							RecordMissionComplete("Astronaut Skin", "Item", 1);
							
							break;
						}
					}
				}
				if (itemGotUnlocked == false)
				{	
					for (int i = 0; i < CustomizeController.main.swords.Count; i++)
					{
						if (CustomizeController.main.swords[i].ID == 3007 && CustomizeController.main.swords[i].unlocked == false)
						{
							itemGotUnlocked = true;
							CustomizeController.main.swords[i].unlocked = true;
							
							GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                            -1,
		                                                    9,
                                                            SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyWeapon")));
				
							RecordMissionComplete("Astronaut Weapon", "Item", 1);			
							break;
						}
					}
				}
				// When every item in the chain is already unlocked, the item roll falls back to a
				// single gem.
				if (itemGotUnlocked == false)
				{
					GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                               1,
		                                                       3,
                                                               SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyGems")));
					GameController.main.totalGems += 1;
					
					RecordMissionComplete("Gems", "Premium Currency", 1);
				}
			}
			else if (randomReward > 70)
			{
				GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                           1,
		                                                   3,
                                                           SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyGems")));
				GameController.main.totalGems += 1;
				
				RecordMissionComplete("Gems", "Premium Currency", 1);
			}
			else if (randomReward > 50)
			{
				GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                           -1,
		                                                   10, // multiple boosts for now
                                                           SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyBoosts")));
		
				// One of each listed boost is added, all under the single Reward entry queued
				// above.
				GameController.main.armour1.count += 1;
				GameController.main.armour2.count += 1;
				GameController.main.magnet.count += 1;
				GameController.main.distance1.count += 1;
                                GameController.main.distance2.count += 1;
				GameController.main.revive.count += 1;
				
				RecordMissionComplete("Boost Pack", "Boosts", 1);
			}
			else
			{
				GameController.main.rewards.Enqueue(new GameController.Reward( 
                                                           1000,
		                                                   2,
                                                           SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.DailyCoins")));
		
				GameController.main.totalDreams = GameController.main.totalDreams + 1000;
				
				RecordMissionComplete("Coins", "Basic Currency", 1000);
			}
			
			
		}
	}
	
	/// <summary>
	/// Kills count toward index 0, and toward index 13 only when method is "MeteorSlam"; both
	/// complete at the target. For index 7, a kill only raises currentGoal above zero, which blocks
	/// the completion check in Distance until newRun clears it.
	/// </summary>
	public void EnemyKilled(string type = "none", string method = "none")
	{
		if (currentMissionNum == 0 && !missionComplete)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 7 && !missionComplete)
		{
			currentGoal += 1;
		}
		
		if (currentMissionNum == 13 && !missionComplete && method == "MeteorSlam")
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
	}
	
	/// <summary>
	/// Index 1 counts only small coins, index 2 only large ones, and index 17 counts any coin
	/// collected while the player's magnet is active. For index 14, any coin only raises
	/// currentGoal above zero, which blocks the completion check in Distance until newRun clears it.
	/// </summary>
	public void CoinCollected(bool large)
	{
		if (currentMissionNum == 1 && !missionComplete && !large)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 2 && !missionComplete)
		{
			if (large)
			{
				currentGoal += 1;
			
				if (currentMission.baseTarget <= currentGoal)
				{
					CompleteCurrentMission();
				}
			}
		}
		
		if (currentMissionNum == 17 && !missionComplete && PlayerControl.main.magnetActive)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 14 && !missionComplete)
		{
			currentGoal += 1;
		}
	}
	
	public void ArmorCollected()
	{
		if (currentMissionNum == 3 && !missionComplete)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
	}
	
	public void magnetCollected()
	{
		if (currentMissionNum == 15 && !missionComplete)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
		
	}
	
	public void RocketCollected()
	{
		if (currentMissionNum == 16 && !missionComplete)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
	}
	
	/// <summary>
	/// Expects d to be the current run's distance. For index 4, progress is d itself, so reaching
	/// 1500 completes it. For indices 5 and 6, currentGoal becomes 1 once d passes baseTarget, and
	/// Death then completes the mission on a matching death. Index 7 completes once d passes
	/// baseTarget with no kill counted this run.
	/// </summary>
	public void Distance(float d)
	{
		if (currentMissionNum == 4 && !missionComplete)
		{
			currentGoal = d;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 5 && !missionComplete && d > currentMission.baseTarget && currentGoal < 1.0f)
		{
			currentGoal += 1;
		}
		
		if (currentMissionNum == 6 && !missionComplete && d > currentMission.baseTarget && currentGoal < 1.0f)
		{
			currentGoal += 1;
		}
		
		if (currentMissionNum == 7 && !missionComplete && d > currentMission.baseTarget && currentGoal < 1.0f)
		{
			CompleteCurrentMission();
		}
		
		// currentGoal becomes 1 past baseTarget and 2 past baseTarget2, and Death completes the
		// mission only at exactly 1. With targets of 1000 and 1500, dying at 1200 completes it,
		// while dying at 1600 does not.
		if (currentMissionNum == 8 && !missionComplete )
		{
			if (d > currentMission.baseTarget && currentGoal < 1.0f)
			{
				currentGoal += 1;
			}
			if (d > currentMission.baseTarget2 && currentGoal < 2.0f)
			{
				currentGoal += 1;
			}
		}
		
		// The same check as index 7, but with no coin collected and against a baseTarget of 500.
		if (currentMissionNum == 14 && !missionComplete && currentGoal < 1.0f && d > currentMission.baseTarget)
		{
			CompleteCurrentMission();
		}
	}
	
	/// <summary>
	/// Called by AreaController when a transition finishes; indices 11 and 12 complete when the new
	/// area index equals their baseTarget, 1 or 2.
	/// </summary>
	public void Transition(int area)
	{
		if (currentMissionNum == 11 && !missionComplete && currentMission.baseTarget == area)
		{
			CompleteCurrentMission();
		}
		
		if (currentMissionNum == 12 && !missionComplete && currentMission.baseTarget == area)
		{
			CompleteCurrentMission();
		}
	}
	
	/// <summary>
	/// type is matched by substring: a death type containing "Spike" counts for index 5, and one
	/// containing "Cone" or "Proj" counts for index 6. Both also need the distance flag set by
	/// Distance.
	/// </summary>
	public void Death(string type = "none")
	{
		if (currentMissionNum == 5 && !missionComplete && currentGoal > 0)
		{
			if (type.Contains("Spike"))
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 6 && !missionComplete && currentGoal > 0)
		{
			if (type.Contains("Cone") || type.Contains("Proj"))
			{
				CompleteCurrentMission();
			}
		}
		
		if (currentMissionNum == 8 && !missionComplete && currentGoal == 1.0f)
		{
			CompleteCurrentMission();
		}
	}
	
	/// <summary>
	/// Index 9 completes on the first call, whatever type is passed.
	/// </summary>
	public void ArmourHit(string type = "none")
	{
		if (currentMissionNum == 9 && !missionComplete)
		{
			CompleteCurrentMission();
		}
	}
	
	/// <summary>
	/// Counts each call for index 10; the sa argument is not read.
	/// </summary>
	public void WallHit(int sa)
	{
		if (currentMissionNum == 10 && !missionComplete)
		{
			currentGoal += 1;
			
			if (currentMission.baseTarget <= currentGoal)
			{
				CompleteCurrentMission();
			}
		}
	}
	
	public void GroundSlamEnemy()
	{
	}
	
	public void Spikes(bool sa3 = false)
	{
	}
	
	void MissionPopup(int actualMission)
	{

	}

        /// <summary>
        /// Logs a completion event with the mission's key and the reward as a product item with
        /// name, type and quantity. It reads currentMission, so it has to run before a new mission
        /// is set up.
        /// </summary>
        void RecordMissionComplete(string rewardName, string rewardType, int quantity)
        {
                DeltaDNA.DDNA.Instance.RecordEvent("missionCompleted",
	                        	   new DeltaDNA.EventBuilder()
	                        	   .AddParam("missionName", currentMission.missionName)
		                           .AddParam("reward", new DeltaDNA.ProductBuilder()
                                                .AddItem(rewardName, rewardType, quantity)));									  
        }
}
