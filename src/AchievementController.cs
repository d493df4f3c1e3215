/*
 * Tracks player progress toward a fixed table of thirty achievements, grants their rewards and
 * draws them in an immediate-mode GUI list. A single persistent instance, reachable through main,
 * builds the table in Awake. Gameplay code then calls the Add and Check methods, and each one
 * updates the counter of its own group of entries. When an entry reaches its target,
 * CompleteAchievement shows a popup, marks it complete, applies its reward through UnlockReward,
 * activates the next entry in its chain and reports it to the Unity Social API. DrawToGUI,
 * getNextAcheivement and GetAchievementTexts only read the table, apart from getNextAcheivement
 * setting a style, and they rely on the GUISkin loaded in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static singleton: the first instance to wake becomes main and survives scene loads, and any
/// later copy destroys itself.
/// </summary>
public class AchievementController : MonoBehaviour {
    public static AchievementController main;

	// All of the acheivements that can be tracked by the users
	[System.NonSerialized]
	public AchievementClass[] achievementList;
    /// <summary>
    /// Kind of prize granted by UnlockReward; NONE has no case there, so an entry with it grants
    /// nothing.
    /// </summary>
    public enum Rewards {
        NONE,
        COINS500,
        COINS1000,
        COINS2000,
        COINS5000,
        GEM,
        HAT,
        ARM,
        LEG,
        BODY,
        SWORD,
        DISTANCE1,
        DISTANCE2,
        MAGNET,
        ARMOUR1,
        ARMOUR2,
        REVIVE
    };
	
	// Cumulative data trackers,
	// Polled by the gamecontroller to update the achievement data
	public float cumulativeDistance;
    float distance;

	/// <summary>
	/// Lifetime count of styles, raised by one on each AddCumulativeStyle call and copied into the
	/// count of entries 3 to 5.
	/// </summary>
	public int cumulativeStyle;

	/// <summary>
	/// Lifetime cone kills, raised by AddCumulativeConeKill and copied into entries 6 to 8.
	/// </summary>
	public int cumulativeConeKills ;

	/// <summary>
	/// Each of these is raised by one in its matching Add method and then copied into the count of
	/// that method's three entries.
	/// </summary>
	public int cumulativeRocketBoots ;
	public int cumulativeMagnets ;
	public int cumulativeRevives ;
	public int cumulativeMeteorSlams ;
	public int cumulativeReflects ;
	public int cumulativeDreams ;

    /// <summary>
    /// Skin loaded in Awake; custom style 1 is the row background, style 2 the title, and style 5 +
    /// i the icon of entry i, so the skin needs at least 35 custom styles.
    /// </summary>
    GUISkin mainGS;
	
	/// <summary>
	/// One achievement: strings are localization keys passed to LanguageManager.GetTextValue, count
	/// is progress measured against target, and achievementToUnlock is the index of the entry
	/// activated on completion, or -1 for none.
	/// </summary>
	[System.Serializable]
	public class AchievementClass
	{
		public string achievementName = "None";
		public string goal = string.Empty;
        public bool active = false;
		public bool complete = false;
        public int target = 1;
		public int count = 0;
        public Rewards reward;
		public string rewardName = string.Empty;
		public string achieveID = string.Empty;
        /// <summary>
        /// Index into achievementList, not an ID; CompleteAchievement passes it to
        /// UnlockAchievement, which ignores negative values.
        /// </summary>
        public int achievementToUnlock = -1;
        /// <summary>
        /// Set by getNextAcheivement to the icon style of the entry it returns.
        /// </summary>
        public GUIStyle style;

        /// <summary>
        /// The count field is not a parameter, so every new entry starts at 0 and incomplete.
        /// </summary>
        public AchievementClass(string achievementName, string goal, bool active, int target, string rewardName, Rewards reward, string achieveID, int achievementToUnlock = -1)
        {
            this.achievementName = achievementName;
            this.goal = goal;
            this.active = active;
            this.target = target;
            this.rewardName = rewardName;
            this.achieveID = achieveID;
            this.reward = reward;
            this.achievementToUnlock = achievementToUnlock;
        }
	}

	void Awake() 
	{
		// createAcheivements runs before main is set, so the table exists as soon as other code
		// can see the singleton.
		if(main == null) {	
			createAcheivements();
			// Keep the controller between levels
			// Persist this object between scene loads
			main = this;
			DontDestroyOnLoad(gameObject);
            mainGS = Resources.Load("Achievements") as GUISkin;
		}
		else {
			// A second controller, for example one placed in a later scene, is removed so the
			// existing table and counters stay the only ones.
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// Builds ten chains of three entries: the first of each chain starts active and points to the
    /// next, and the last points to -1. The tracker methods address entries by fixed index ranges
    /// (0-2 distance, 3-5 style, 6-8 cone kills, 9-11 armour level, 12-14 rocket boots, 15-17
    /// single-run distance, 18-20 magnets, 21-23 revives, 24-26 meteor slams, 27-29 reflects), so
    /// reordering or inserting entries changes which counter feeds which achievement.
    /// </summary>
    void createAcheivements()
    {
        achievementList = new AchievementClass[] {
            new AchievementClass ("Achievement.A00Name", "Achievement.A00Description", true, 10000, "Achievement.A00Prize", AchievementController.Rewards.COINS500, "ACHIEVEMENT_ID_00", 1),
            new AchievementClass ("Achievement.A01Name", "Achievement.A01Description", false, 100000, "Achievement.A01Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_01", 2),
            new AchievementClass ("Achievement.A02Name", "Achievement.A02Description", false, 1000000, "Achievement.A02Prize", AchievementController.Rewards.LEG, "ACHIEVEMENT_ID_02", -1),
            new AchievementClass ("Achievement.A03Name", "Achievement.A03Description", true, 1, "Achievement.A03Prize", AchievementController.Rewards.COINS500, "ACHIEVEMENT_ID_03", 4),
            new AchievementClass ("Achievement.A04Name", "Achievement.A04Description", false, 10, "Achievement.A04Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_04", 5),
            new AchievementClass ("Achievement.A05Name", "Achievement.A05Description", false, 30, "Achievement.A05Prize", AchievementController.Rewards.BODY, "ACHIEVEMENT_ID_05", -1),
            new AchievementClass ("Achievement.A06Name", "Achievement.A06Description", true, 1, "Achievement.A06Prize", AchievementController.Rewards.COINS500, "ACHIEVEMENT_ID_06", 7),
            new AchievementClass ("Achievement.A07Name", "Achievement.A07Description", false, 100, "Achievement.A07Prize", AchievementController.Rewards.COINS2000, "ACHIEVEMENT_ID_07", 8),
            new AchievementClass ("Achievement.A08Name", "Achievement.A08Description", false, 500, "Achievement.A08Prize", AchievementController.Rewards.SWORD, "ACHIEVEMENT_ID_08", -1),
            /* Unlock Armour shop */
            new AchievementClass ("Achievement.A09Name", "Achievement.A09Description", true, 1, "Achievement.A09Prize", AchievementController.Rewards.ARMOUR1, "ACHIEVEMENT_ID_09", 10),
            new AchievementClass ("Achievement.A10Name", "Achievement.A10Description", false, 2, "Achievement.A10Prize", AchievementController.Rewards.ARMOUR2, "ACHIEVEMENT_ID_10", 11),
            new AchievementClass ("Achievement.A11Name", "Achievement.A11Description", false, 3, "Achievement.A11Prize", AchievementController.Rewards.COINS1000, "ACHIEVEMENT_ID_11", -1),
            /* Unlock Boots Boost */
            new AchievementClass ("Achievement.A12Name", "Achievement.A12Description", true, 5, "Achievement.A12Prize", AchievementController.Rewards.DISTANCE1, "ACHIEVEMENT_ID_12", 13),
            new AchievementClass ("Achievement.A13Name", "Achievement.A13Description", false, 25, "Achievement.A13Prize", AchievementController.Rewards.DISTANCE2, "ACHIEVEMENT_ID_13", 14),
            new AchievementClass ("Achievement.A14Name", "Achievement.A14Description", false, 100, "Achievement.A14Prize", AchievementController.Rewards.ARM, "ACHIEVEMENT_ID_14", -1),
            new AchievementClass ("Achievement.A15Name", "Achievement.A15Description", true, 1000, "Achievement.A15Prize", AchievementController.Rewards.DISTANCE1, "ACHIEVEMENT_ID_15", 16),
            new AchievementClass ("Achievement.A16Name", "Achievement.A16Description", false, 3000, "Achievement.A16Prize", AchievementController.Rewards.DISTANCE2, "ACHIEVEMENT_ID_16", 17),
            new AchievementClass ("Achievement.A17Name", "Achievement.A17Description", false, 7500, "Achievement.A17Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_17", -1),
            /* Unlock Magnet */
            new AchievementClass ("Achievement.A18Name", "Achievement.A18Description", true, 10, "Achievement.A18Prize", AchievementController.Rewards.MAGNET, "ACHIEVEMENT_ID_18", 19),
            new AchievementClass ("Achievement.A19Name", "Achievement.A19Description", false, 50, "Achievement.A19Prize", AchievementController.Rewards.COINS500, "ACHIEVEMENT_ID_19", 20),
            new AchievementClass ("Achievement.A20Name", "Achievement.A20Description", false, 250, "Achievement.A20Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_20", -1),
            /* Unlock Revive */
            new AchievementClass ("Achievement.A21Name", "Achievement.A21Description", true, 1, "Achievement.A21Prize", AchievementController.Rewards.REVIVE, "ACHIEVEMENT_ID_21", 22),
            new AchievementClass ("Achievement.A22Name", "Achievement.A22Description", false, 10, "Achievement.A22Prize", AchievementController.Rewards.COINS1000, "ACHIEVEMENT_ID_22", 23),
            new AchievementClass ("Achievement.A23Name", "Achievement.A23Description", false, 25, "Achievement.A23Prize", AchievementController.Rewards.HAT, "ACHIEVEMENT_ID_23", -1),
            new AchievementClass ("Achievement.A24Name", "Achievement.A24Description", true, 10, "Achievement.A24Prize", AchievementController.Rewards.COINS500, "ACHIEVEMENT_ID_24", 25),
            new AchievementClass ("Achievement.A25Name", "Achievement.A25Description", false, 50, "Achievement.A25Prize", AchievementController.Rewards.COINS1000, "ACHIEVEMENT_ID_25", 26),
            new AchievementClass ("Achievement.A26Name", "Achievement.A26Description", false, 250, "Achievement.A26Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_26", -1),
            new AchievementClass ("Achievement.A27Name", "Achievement.A27Description", true, 1, "Achievement.A27Prize", AchievementController.Rewards.GEM, "ACHIEVEMENT_ID_27", 28),
            new AchievementClass ("Achievement.A28Name", "Achievement.A28Description", false, 100, "Achievement.A28Prize", AchievementController.Rewards.COINS2000, "ACHIEVEMENT_ID_28", 29),
            new AchievementClass ("Achievement.A29Name", "Achievement.A29Description", false, 1000, "Achievement.A29Prize", AchievementController.Rewards.COINS5000, "ACHIEVEMENT_ID_29", -1),
        };
    }

    /// <summary>
    /// Draws the achievement rows inside rect and returns the clamped scroll offset, which the
    /// caller stores and passes back on the next frame. With onlyCurrent, only active, unfinished
    /// entries are listed.
    /// </summary>
    public float DrawToGUI(Rect rect, float scale, float yOffset, bool onlyCurrent = false) {
        int ySpacing = 210;
        // The current matrix is saved so the scaling below can be undone at the end and does not
        // affect later GUI drawing.
        Matrix4x4 guiMatrix = GUI.matrix;
        Vector2 pivot = new Vector2(rect.x, rect.y);
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), pivot);
		
		// Dividing by scale undoes the scaling for layout purposes: a 600-unit-wide rect at scale
		// 2 becomes 300 units, which the scaled matrix draws back at 600 pixels.
		rect.width /= scale;
		rect.height /= scale;

        List<AchievementClass> achievements = new List<AchievementClass>();
        List<int> styles = new List<int>();
        if (onlyCurrent)
        {
            
            //find the first non-complete achievement and add
            for (int i = 0; i < achievementList.Length; i++) {
                if (achievementList[i].active && !achievementList[i].complete)
                {
                    achievements.Add(achievementList[i]);
                    // The style index is taken from the position in the full table, not the
                    // filtered list, so each icon stays with its own achievement.
                    styles.Add(5 + i);
                }
            }
        }
        else
        {
            achievements.AddRange(achievementList);
            //all
            for (int i = 0; i < achievementList.Length; i++) {
                styles.Add(5 + i);
            }
        }
        // Scrolling is limited so the last row can reach the top and the first row cannot move
        // below it. With 30 rows of 210 units, yOffset stays between -6090 and 0; with none, at 0.
        yOffset = Mathf.Clamp(yOffset, achievements.Count > 0 ? -(achievements.Count - 1) * ySpacing : 0, 0);
        // Row positions below are relative to the group, and rows outside rect are clipped by it.
        GUI.BeginGroup(rect);
        for (int i = 0; i < achievements.Count; i++)
        {

            // Each row is 210 units tall with a 195-unit background box, leaving a 15-unit gap
            // between rows.
            GUI.Box(new Rect(0, 0 + i*ySpacing + yOffset, rect.width, ySpacing - 15), string.Empty, mainGS.customStyles[1]);
            GUI.Box(new Rect(15, 35 + i*ySpacing + yOffset, mainGS.customStyles[styles[i]].fixedWidth, mainGS.customStyles[styles[i]].fixedHeight), string.Empty, mainGS.customStyles[styles[i]]);
            GUI.Label(new Rect(160, 25 + i*ySpacing + yOffset, rect.width - 195, 80), SmartLocalization.LanguageManager.Instance.GetTextValue(achievements[i].achievementName), mainGS.customStyles[2]);
            // Complete, active and locked entries differ only in the status line; the goal line
            // and the reward line are drawn for all three.
            if (achievements[i].complete)
            {
                GUI.Label(new Rect(160, 50 + i * ySpacing + yOffset, rect.width - 195, 50), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Complete")+"!", mainGS.label);
                GUI.Label(new Rect(160, 85 + i * ySpacing + yOffset, rect.width - 195, 200), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Goal") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue(achievements[i].goal), mainGS.label);
            }
            else if (achievements[i].active)
            {
                GUI.Label(new Rect(160, 50 + i * ySpacing + yOffset, rect.width - 195, 50), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Current") + ": " + achievements[i].count, mainGS.label);
                GUI.Label(new Rect(160, 85 + i * ySpacing + yOffset, rect.width - 195, 200), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Goal") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue(achievements[i].goal), mainGS.label);
            }
            else
            {
                GUI.Label(new Rect(160, 50 + i * ySpacing + yOffset, rect.width - 195, 50), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Locked") + "!", mainGS.label);
                GUI.Label(new Rect(160, 85 + i * ySpacing + yOffset, rect.width - 195, 200), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Goal") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue(achievements[i].goal), mainGS.label);
            }
            GUI.Label(new Rect(160, 140 + i * ySpacing + yOffset, rect.width - 195, 200), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Reward") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue(achievements[i].rewardName), mainGS.label);
        }

        // With onlyCurrent and every active entry finished, the list is empty, and a single
        // localized completion message is shown instead.
        if (achievements.Count < 1)
        {
            GUI.Label(new Rect(160, 50 + yOffset, rect.width - 195, 50), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Achievements")+" "+SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Complete"), mainGS.label);
        }

        GUI.EndGroup();
        // Restores the matrix saved at the start, undoing ScaleAroundPivot.
        GUI.matrix = guiMatrix;
        return yOffset;
    }

    /// <summary>
    /// Returns the unfinished achievement closest to its target and sets its style to that
    /// achievement's icon; the first of equals wins. A target of 0 would throw a divide-by-zero here.
    /// </summary>
    public AchievementClass getNextAcheivement()
    {
        AchievementClass result = null;
        for(int i = 0; i < achievementList.Length; i++)
        {
            // Integer division yields 0 while count is below a positive target, so this keeps only
            // unfinished entries, inactive ones included.
            if (achievementList[i].count/achievementList[i].target < 1)
            {
                if (result == null)
                {
                    result = achievementList[i];
                    result.style = mainGS.customStyles[i + 5];
                }
                else if ((float)achievementList[i].count / achievementList[i].target > (float)result.count / result.target)
                {
                    result = achievementList[i];
                    result.style = mainGS.customStyles[i + 5];
                }
            }
        }

        // When every entry has reached its target, entry 0 is returned with its icon so callers
        // always get a non-null result.
        if (result == null)
        {
            result = achievementList[0];
            result.style = mainGS.customStyles[5];
        }

        return result;
    }

    /// <summary>
    /// Applies one prize to GameController or CustomizeController state and queues a
    /// GameController.Reward for it. Currency rewards pass the amount as the first argument, and
    /// item and boost rewards pass -1.
    /// </summary>
    public void UnlockReward(AchievementController.Rewards reward)
    {
        bool itemUnlocked;
        int i;
        switch (reward)
        {
            case Rewards.COINS500:
                // Coin rewards add to totalDreams directly; the queued Reward carries the same
                // amount.
                GameController.main.totalDreams += 500;
                GameController.main.rewards.Enqueue(new GameController.Reward(500, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveCoins")));
                break;
            case Rewards.COINS1000:
                GameController.main.totalDreams += 1000;
                GameController.main.rewards.Enqueue(new GameController.Reward(1000, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveCoins")));
                break;
            case Rewards.COINS2000:
                GameController.main.totalDreams += 2000;
                GameController.main.rewards.Enqueue(new GameController.Reward(2000, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveCoins")));
                break;
            case Rewards.COINS5000:
                GameController.main.totalDreams += 5000; 
                GameController.main.rewards.Enqueue(new GameController.Reward(5000, 2, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveCoins")));
                break;
            case Rewards.GEM:
                GameController.main.totalGems += 1;
                GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                break;
            case Rewards.HAT:
                // Looks for the hat with ID 5 that is still locked. The first match is unlocked
                // and the loop stops.
                itemUnlocked = false;
                for (int j = 0; j < CustomizeController.main.hats.Count; j++)
                {
                    if (CustomizeController.main.hats[j].ID == 5 && !CustomizeController.main.hats[j].unlocked)
                    {
                        itemUnlocked = true;
                        CustomizeController.main.hats[j].unlocked = true;
                        GameController.main.rewards.Enqueue(new GameController.Reward(-1, 11, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveHat")));
                        break;
                    }
                }
                // If that hat is missing or already unlocked, one gem is granted instead, so the
                // reward is never lost. The arm, leg, body and sword cases below follow the same
                // pattern.
                if (!itemUnlocked) {
                    GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                    GameController.main.totalGems += 1;
                }
                
                break;
            case Rewards.ARM:
                itemUnlocked = false;
                for (int j = 0; j < CustomizeController.main.armings.Count; j++)
                {
                    if (CustomizeController.main.armings[j].ID == 1002 && !CustomizeController.main.armings[j].unlocked)
                    {
                        itemUnlocked = true;
                        CustomizeController.main.armings[j].unlocked = true;
                        GameController.main.rewards.Enqueue(new GameController.Reward(-1, 12, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveArm")));
                        break;
                    }
                }
                if (!itemUnlocked)
                {
                    GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                    GameController.main.totalGems += 1;
                }
                break;
            case Rewards.LEG:
                itemUnlocked = false;
                for (int j = 0; j < CustomizeController.main.leggings.Count; j++)
                {
                    if (CustomizeController.main.leggings[j].ID == 2003 && !CustomizeController.main.leggings[j].unlocked)
                    {
                        itemUnlocked = true;
                        CustomizeController.main.leggings[j].unlocked = true;
                        GameController.main.rewards.Enqueue(new GameController.Reward(-1, 13, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveLeg")));
                        break;
                    }
                }
                if (!itemUnlocked)
                {
                    GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                    GameController.main.totalGems += 1;
                }
                break;
            case Rewards.BODY:
                itemUnlocked = false;
                // Only the first skin group, skins[0], is searched for ID 5004.
                for (int j = 0; j < CustomizeController.main.skins[0].skins.Count; j++)
                {
                    if (CustomizeController.main.skins[0].skins[j].ID == 5004 && !CustomizeController.main.skins[0].skins[j].unlocked)
                    {
                        itemUnlocked = true;
                        CustomizeController.main.skins[0].skins[j].unlocked = true;
                        GameController.main.rewards.Enqueue(new GameController.Reward(-1, 14, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveSkin")));
                        break;
                    }
                }
                if (!itemUnlocked)
                {
                    GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                    GameController.main.totalGems += 1;
                }
                break;
            case Rewards.SWORD:
                itemUnlocked = false;
                for (i = 0; i < CustomizeController.main.swords.Count; i++)
                {
                    if (CustomizeController.main.swords[i].ID == 3013 && !CustomizeController.main.swords[i].unlocked)
                    {
                        itemUnlocked = true;
                        CustomizeController.main.swords[i].unlocked = true;
                        GameController.main.rewards.Enqueue(new GameController.Reward(-1, 15, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveWeapon")));
                        break;
                    }
                }
                if (!itemUnlocked)
                {
                    GameController.main.rewards.Enqueue(new GameController.Reward(1, 3, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveGems")));
                    GameController.main.totalGems += 1;
                }
                break;
            case Rewards.DISTANCE1:
                // Boost rewards add one use to the matching GameController boost counter, and all
                // of them queue the same Reward kind and text.
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.distance1.count++;
                break;
            case Rewards.DISTANCE2:
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.distance2.count++;
                break;
            case Rewards.MAGNET:
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.magnet.count++;
                break;
            case Rewards.ARMOUR1:
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.armour1.count++;
                break;
            case Rewards.ARMOUR2:
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.armour2.count++;
                break;
            case Rewards.REVIVE:
                GameController.main.rewards.Enqueue(new GameController.Reward(-1, 10, SmartLocalization.LanguageManager.Instance.GetTextValue("Reward.AchieveBoosts")));
                GameController.main.revive.count++;
                break;
        }
    }

    /// <summary>
    /// Activates the next entry of a chain; -1 marks the end of a chain and is ignored, while a
    /// value at or above the table length would throw.
    /// </summary>
    void UnlockAchievement(int index)
    {
        if (index < 0) return;
        achievementList[index].active = true;
    }

    /// <summary>
    /// Order matters: complete is set before the reward and the next entry are handled, so later
    /// polls skip this entry and it is rewarded only once.
    /// </summary>
    void CompleteAchievement(int index)
    {
        MenuGUI.main.ShowAchievement(SmartLocalization.LanguageManager.Instance.GetTextValue(achievementList[index].achievementName) + "\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Reward") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue(achievementList[index].rewardName), index);
        Debug.Log("achevivement complete");
        achievementList[index].complete = true;
        UnlockReward(achievementList[index].reward);
        // Activating the next entry here lets an ascending tracker loop reach it in the same call,
        // so a large jump can finish several entries of one chain at once.
        UnlockAchievement(achievementList[index].achievementToUnlock);
        // IDs of length 0 or 1 are not reported; otherwise progress 100 marks the platform
        // achievement as fully unlocked, and the callback result is ignored.
        if(achievementList[index].achieveID.Length>1) Social.ReportProgress(achievementList[index].achieveID, 100, (bool success) =>
        {
        });
    }

    // Polled with the distance traveled this period
	public void AddCumulativeDistance(float amount)
	{
		cumulativeDistance += amount;

        // Entries 0 to 2 use the running total. Going from 0 to 150000 in one call completes entry
        // 0 (target 10000), activates entry 1, and then completes it too (target 100000) within
        // this same loop.
        for (int i = 0; i <= 2; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = (int)cumulativeDistance;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
        /* Add Distance in a match to achievements*/
        for (int i = 17; i >= 15; i--)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                // The count is overwritten, not accumulated, so it shows only the latest amount,
                // truncated toward zero.
                achievementList[i].count = (int)amount;

                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	// Polled when a style is gotten
	public void AddCumulativeStyle()
	{
		cumulativeStyle++;
        // Targets 1, 10 and 30; the first style completes entry 3 and activates entry 4, which the
        // loop checks next.
        for (int i = 3; i <= 5; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeStyle;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	// Polled when a cone is killed
	public void AddCumulativeConeKill()
	{
		cumulativeConeKills++;
        // Targets 1, 100 and 500; each call can finish at most one entry because the counter rises
        // by one.
        for (int i = 6; i <= 8; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeConeKills;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

    /// <summary>
    /// Uses the level passed in rather than a stored counter, so a drop in level also lowers the
    /// shown count. Level 3 with entry 9 active completes entries 9, 10 and 11 in one call (targets
    /// 1, 2, 3).
    /// </summary>
    public void CheckArmourLevel(int level)
    {
        for (int i = 9; i <= 11; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = level;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
    }

	public void AddRocketBoots()
	{
		cumulativeRocketBoots++;
        // Targets 5, 25 and 100 for entries 12 to 14.
        for (int i = 12; i < 15; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeRocketBoots;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	public void AddMagnet()
	{
		cumulativeMagnets++;
        // Targets 10, 50 and 250 for entries 18 to 20.
        for (int i = 18; i < 21; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeMagnets;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	public void AddRevive()
	{
		cumulativeRevives++;
        // Targets 1, 10 and 25; the first revive completes entry 21 and activates entry 22.
        for (int i = 21; i < 24; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeRevives;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	public void AddMeteorSlam()
	{
		cumulativeMeteorSlams++;
        // Targets 10, 50 and 250 for entries 24 to 26.
        for (int i = 24; i < 27; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeMeteorSlams;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	public void AddReflect()
	{
		cumulativeReflects++;
        // Targets 1, 100 and 1000; the first reflect completes entry 27 and activates entry 28.
        for (int i = 27; i < 30; i++)
        {
            if (achievementList[i].active && !achievementList[i].complete)
            {
                achievementList[i].count = cumulativeReflects;
                if (achievementList[i].count >= achievementList[i].target)
                {
                    CompleteAchievement(i);
                }
            }
        }
	}

	public void AddCumulativeDeath()
	{

	}

	public void AddCumulativeDreams(int amount)
	{

    }
	
	// Get the achievement texts to draw in the achievement window
	public string[] GetAchievementTexts(int achievement)
	{
        // Returns three strings,
        // Achievement name, description, and reward name
        string[] texts = new string[3];

        // The index is not range-checked; values outside 0 to 29 throw.
        texts[0] = SmartLocalization.LanguageManager.Instance.GetTextValue(achievementList[achievement].achievementName);
		// Entries 3, 4, 5 and 12 get only the bare name. Every other entry gets a progress suffix,
		// for example entry 7 with count 40 gives "name: 40/100".
		if (achievement == 3 || achievement == 4 || achievement == 5 || achievement == 12)
		{
		}
		else
		{
			if (!achievementList[achievement].complete)
			{
                texts[0] += ": " + achievementList[achievement].count + "/";
                texts[0] += achievementList[achievement].target;
			}
            else
            {
                // This suffix is literal English and is not passed through the localization
                // lookup.
                texts[0] += ": Completed";
            }
      
		}
        texts[1] = SmartLocalization.LanguageManager.Instance.GetTextValue(achievementList[achievement].goal);
        texts[2] = SmartLocalization.LanguageManager.Instance.GetTextValue(achievementList[achievement].rewardName);
        return texts;
	}

}
