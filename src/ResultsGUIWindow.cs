/*
 * Shows the end-of-run results screen. A panel slides up from 2000 units below its rest position
 * and lists distance, personal best, pickups and total dreams, with a summary of the next
 * achievement and the current mission. The constructor resets spawn flags, revive pricing and the
 * ad flag for the next run, adds to the cumulative distance, and starts EndResults. EndResults
 * waits for the slide to nearly finish before unlocking the buttons and saving. DoUpdate moves the
 * slide each frame, and DoGUI draws everything against the same windowYOffset, returning the next
 * window when a button is pressed or a queued reward is waiting.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class ResultsGUIWindow : BaseGUI {
    private GUISkin extrasGS;
    private GUISkin buttonGS;
    private GUISkin storeGS;
    private GUISkin achievementGS;
    private GUISkin rewardGS;
    private GUISkin windowGS;
    private GUISkin dailyGS;
    /// <summary>
    /// Vertical offset added to every drawn element; it starts 2000 units down and DoUpdate eases
    /// it to 0, so the whole panel slides up into place.
    /// </summary>
    private float windowYOffset = 2000f;
    /// <summary>
    /// Stays true until EndResults sees the slide nearly done; while it is set, DoGUI draws the
    /// navigation buttons disabled.
    /// </summary>
    private bool animating = true;
    /// <summary>
    /// While true, the navigation buttons are disabled and OnBack draws the popup; HideWindow
    /// clears it.
    /// </summary>
    public bool window = false;

    /// <summary>
    /// Expressed in the scaled GUI coordinate space; the constructor derives scrollAreaMouse from
    /// it in raw screen pixels.
    /// </summary>
    private Rect scrollAreaGUI = new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 + 30, 390, 250);
    private Rect scrollAreaMouse;
    private Rect prevMousePos = new Rect();
    private bool mouseDown = false;
    private int mouseYPos;
    private float[] lastMouseYPos = new float[2];
    private int scrollYPos = 0;
    private float acceleration;
    private Vector2 subWindowV2 = Vector2.zero;
    private int reward;
    /// <summary>
    /// Starts at 0 and becomes the construction time once the constructor adds Time.time; DoUpdate
    /// compares against it to gate both the slide and the skip input.
    /// </summary>
    private float windowDelay = 0;
    private bool skipAnim = false;

    private AchievementController.AchievementClass nextAchievement;
	private int dreamAddition;
    private float reviewTime;

    public ResultsGUIWindow() {
        mainGS = Resources.Load("Results") as GUISkin;
        extrasGS = Resources.Load("ExtrasCredits") as GUISkin;
        buttonGS = Resources.Load("SharedButtons") as GUISkin;
        storeGS = Resources.Load("StartAndStore") as GUISkin;
        achievementGS = Resources.Load("Achievements") as GUISkin;
        rewardGS = Resources.Load("Rewards") as GUISkin;
        windowGS = Resources.Load("Window") as GUISkin;
        dailyGS = Resources.Load("Daily") as GUISkin;

        // Fractions of the background used by DoBackground from the base class.
        backBGOffset = new Rect(0.05f, 0.12f, 0.92f, 0.82f);

        // Re-arms all five spawn categories so the next run starts with spawning on.
        PlatformControllerScript.spawnDreams = true;
        PlatformControllerScript.spawnEnemies = true;
        PlatformControllerScript.spawnObstacles = true;
        PlatformControllerScript.spawnPlatforms = true;
        PlatformControllerScript.spawnPowerups = true;

		// Converts the GUI rect into screen pixels by scaling with the GUI matrix's uniform scale
		// m00, anchored at the screen centre; e.g. with m00 = 0.5 on a 1280-wide screen, x = 640 -
		// 435 * 0.5 = 422.5 and width = 390 * 0.5 = 195.
		scrollAreaMouse = scrollAreaGUI;
		scrollAreaMouse.width *= GUI.matrix.m00;
		scrollAreaMouse.height *= GUI.matrix.m00;
		scrollAreaMouse.x = Screen.width / 2f - 435 * GUI.matrix.m00;
		scrollAreaMouse.y = Screen.height / 2f - 220 * GUI.matrix.m00;

		// Fetched once here, so the achievement panel shows the same entry for the whole life of
		// this window.
		nextAchievement = AchievementController.main.getNextAcheivement();

		windowDelay += Time.time;

        reviewTime = Time.time + 3.5f;

        // Stays false from construction until HideWindow sets it.
        canPop = false;

        // Runs on MenuGUI.main; it polls windowYOffset, which only DoUpdate changes, so it
        // finishes only once the slide advances.
        MenuGUI.main.StartCoroutine(EndResults());

        // Adds this run's score to the cumulative total each time a results window is constructed.
        AchievementController.main.AddCumulativeDistance(GameController.main.playerControl.endScore);
        // ReviveGUIWindow.DreamRevive multiplies the cost by 1.5 on each use and offers the ad
        // only while ReviveAdWatched is false, so both return to their starting values here for
        // the next run.
        GameController.main.ReviveDreamCost = 1000;
        GameController.main.ReviveAdWatched = false;

        CustomizeController.main._BreakGOLinks();
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so (0, 2) yields 0 or 1 and picks
    /// the sign with equal odds; the first branch gives 100 to 299.
    /// </summary>
    private float RotateSpeed() {
        float speed;

        if (Random.Range(0, 2) == 0) {
            speed = Random.Range(100, 300);
        } else {
            speed = Random.Range(-100, -300);
        }

        return speed;
    }

    /// <summary>
    /// Eases windowYOffset 15% of the remaining distance per frame, so timing depends on frame
    /// count. From 2000 it drops below 6 after about 36 frames, which releases EndResults, and
    /// below 0.1 after about 61 frames, where it snaps to 0.
    /// </summary>
    public override void DoUpdate() {
        if (Input.anyKey && windowDelay - 1.5f < Time.time) {
            skipAnim = true;
        }

        if (windowYOffset != 0) {
			if (windowDelay < Time.time || skipAnim) {
				windowYOffset = Mathf.Lerp(windowYOffset, 0f, 0.15f);
				// Lerp alone never lands exactly on 0; the snap matters because DoGUI hands out
				// queued rewards only when windowYOffset == 0.
				if (windowYOffset < 0.1f) {
					windowYOffset = 0;
				}
			}
		}
    }
    /// <summary>
    /// Draws the whole panel each GUI pass and returns the window to switch to, or null to stay
    /// here.
    /// </summary>
    public override BaseGUI DoGUI(int x = 0, int y = 0) {
        DoBackground(mainGS.customStyles[0], LanguageManager.Instance.GetTextValue("Name.Results"), windowYOffset);

		// The three navigation buttons are drawn disabled while sliding or while the popup is
		// open; GUI.enabled is restored after them so the labels below draw normally.
		if (animating) {
			GUI.enabled = false;
		}
		if (window) {
			GUI.enabled = false;
		}

        // Copies the shared style so the font size change does not alter the skin; the rect is
        // sized from customStyles[6] while the look comes from [22].
        GUIStyle continueStyle = new GUIStyle(buttonGS.customStyles[22]);
        continueStyle.fontSize = 24;
        if (GUI.Button(new Rect(GameController.screenWidth / 2 + 215, GameController.screenHeight / 2 - 185 + windowYOffset, buttonGS.customStyles[6].fixedWidth, buttonGS.customStyles[6].fixedHeight), LanguageManager.Instance.GetTextValue("Word.MainMenu"), continueStyle)) {
			AudioController.Play2dAudio(AudioController.main.menuExit[0], 0.2f, false); 
			// Time.timeScale is global and survives a scene load, so it is reset to 1 before
			// reloading scene 0.
			GameController.main.SaveGame();
            Time.timeScale = 1.0f;
            Application.LoadLevel(0);
        }
		
		if (GUI.Button(new Rect(GameController.screenWidth / 2 + 215, GameController.screenHeight / 2 - 65 + windowYOffset, storeGS.customStyles[8].fixedWidth, storeGS.customStyles[8].fixedHeight), string.Empty, storeGS.customStyles[8])) {
			return new CustomizeGUIWindow(0);
		}
        if (GUI.Button(new Rect(GameController.screenWidth / 2 + 335, GameController.screenHeight / 2 - 65 + windowYOffset, storeGS.customStyles[12].fixedWidth, storeGS.customStyles[12].fixedHeight), string.Empty, storeGS.customStyles[12])) {

            return new UpgradesGUIWindow(0);
        }

        // Pulses the boost button: Abs(Sin(t * 1.8)) runs 0..1, so up to 5 units are added to each
        // dimension, repeating about every 1.75 s (pi / 1.8).
        float height = mainGS.customStyles[1].fixedHeight + Mathf.Lerp(0, 5, Mathf.Abs(Mathf.Sin(Time.time * 1.8f)));
        float width = mainGS.customStyles[1].fixedWidth + Mathf.Lerp(0, 5, Mathf.Abs(Mathf.Sin(Time.time * 1.8f)));
        GUIStyle boostStyle = new GUIStyle(mainGS.customStyles[1]);
        boostStyle.fixedHeight = height;
        boostStyle.fixedWidth = width;
        if (GUI.Button(new Rect(GameController.screenWidth / 2 + 215, GameController.screenHeight / 2 + 145 + windowYOffset, width, height), string.Empty, boostStyle)) {
            GameController.main.SaveGame();
            Time.timeScale = 1.0f;
            return new BoostsGUIWindow(offset);
        }
		
		if (animating) {
			GUI.enabled = true;
		}
		if (window) {
			GUI.enabled = true;
		}

        // Value and caption pairs step down the right column; each value uses mainGS.label and
        // each caption uses customStyles[4].
        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 - 200 + windowYOffset, 240, 100), GameController.main.playerControl.endScore.ToString(), mainGS.label);
        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 - 150 + windowYOffset, 240, 100), LanguageManager.Instance.GetTextValue("Word.DistanceTravelled"), mainGS.customStyles[4]);

        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 - 70 + windowYOffset, 240, 100), GameController.main.highestScore.ToString(), mainGS.label);
        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 - 20 + windowYOffset, 240, 100), LanguageManager.Instance.GetTextValue("Word.PersonalBest"), mainGS.customStyles[4]);

        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 + 40 + windowYOffset, 240, 100), GameController.main.playerControl.pickupCount.ToString(), mainGS.label);
        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 + 90 + windowYOffset, 240, 100), LanguageManager.Instance.GetTextValue("Word.DreamsCollected"), mainGS.customStyles[4]);

        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 + 170 + windowYOffset, 240, 100), (GameController.main.totalDreams + dreamAddition).ToString(), mainGS.label);
        GUI.Label(new Rect(GameController.screenWidth / 2 + 90 - 120, GameController.screenHeight / 2 + 220 + windowYOffset, 240, 100), LanguageManager.Instance.GetTextValue("Word.TotalDreams"), mainGS.customStyles[4]);

        //Achievement
        GUI.Box(new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 + 30 + windowYOffset, 390, 200), string.Empty, achievementGS.customStyles[1]);
        GUI.Box(new Rect(GameController.screenWidth / 2 - 150, GameController.screenHeight / 2 + 140 + windowYOffset, nextAchievement.style.fixedWidth, nextAchievement.style.fixedHeight), string.Empty, nextAchievement.style);
        GUI.Label(new Rect(GameController.screenWidth / 2 - 405, GameController.screenHeight / 2 + 50 + windowYOffset, 350, 50), LanguageManager.Instance.GetTextValue(nextAchievement.achievementName), achievementGS.label);
        // The count is shown against goal, which is looked up as a localization key just like the
        // name.
        GUI.Label(new Rect(GameController.screenWidth / 2 - 405, GameController.screenHeight / 2 + 85 + windowYOffset, 350, 65), string.Empty + nextAchievement.count + "/" + LanguageManager.Instance.GetTextValue(nextAchievement.goal), achievementGS.label);
        GUI.Label(new Rect(GameController.screenWidth / 2 - 405, GameController.screenHeight / 2 + 150 + windowYOffset, 300, 65), LanguageManager.Instance.GetTextValue("Word.Reward") + ": " + LanguageManager.Instance.GetTextValue(nextAchievement.rewardName), achievementGS.label);

        {
            // A zero-alpha colour gives a button that is invisible but still clickable over the
            // whole achievement panel; clicking it opens the achievements list.
            Color prevColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 0);
            if (GUI.Button(new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 + 30 + windowYOffset, 390, 200), string.Empty)) {
                return new AchievementGUIWindow();
            }
            GUI.color = prevColor;
        }

        //Mission
        GUI.Label(new Rect(GameController.screenWidth / 2 - 370, GameController.screenHeight / 2 - 240 + windowYOffset, 390, 50), LanguageManager.Instance.GetTextValue("Name.Missions"), mainGS.customStyles[8]);
        // Mission name, completion percentage and reward text all come from
        // MissionController.main.
        GUI.Label(new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 - 190 + windowYOffset, 390, 50), LanguageManager.Instance.GetTextValue(MissionController.main.currentMission.missionName), mainGS.customStyles[8]);
        GUI.Label(new Rect(GameController.screenWidth / 2 - 320, GameController.screenHeight / 2 - 100 + windowYOffset, 390, 50), MissionController.main.GetPercentageComplete() + "%", mainGS.customStyles[10]);
        GUI.Label(new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 - 120 + windowYOffset, 300, 65), LanguageManager.Instance.GetTextValue("Word.Reward") + ": " + MissionController.main.getDailyRewardString(), achievementGS.label);

        {
            // The same invisible button covers the mission panel and opens the missions list.
            Color prevColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 0);
            if (GUI.Button(new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 - 220 + windowYOffset, 390, 200), string.Empty)) {
                return new MissionsGUIWindow();
            }
            GUI.color = prevColor;
        }

        // Rewards wait until the slide has fully settled; one is removed from the queue per call,
        // and its customImage indexes the Rewards skin's custom styles.
        if (GameController.main.rewards.Count > 0 && windowYOffset == 0) {
            GameController.Reward nextReward = GameController.main.rewards.Dequeue();
            return new RewardGUIWindow(nextReward.description, rewardGS.customStyles[nextReward.customImage], nextReward.count);
        }

        return null;
    }

    /// <summary>
    /// Polls once per frame until the slide is within 6 units of rest, then unlocks the buttons,
    /// waits one more frame and saves the game.
    /// </summary>
    private IEnumerator EndResults() {
        while (windowYOffset > 6f) {
            yield return null;
        }

        animating = false;

        yield return null;

        GameController.main.SaveGame();
    }

    /// <summary>
    /// Draws the popup only while window is true and always returns false. With sharedFB set it
    /// shows a congratulations box with the reward amount; otherwise it shows a login prompt.
    /// </summary>
    public override bool OnBack(int x = 0, int y = 0) {
        if (window) {
            if (GameController.main.sharedFB) {
                GUI.Box(new Rect(GameController.screenWidth / 2 - windowGS.customStyles[0].fixedWidth / 2, GameController.screenHeight / 2 - windowGS.customStyles[0].fixedHeight / 2, windowGS.customStyles[0].fixedWidth, windowGS.customStyles[0].fixedHeight), "", windowGS.customStyles[0]);
                GUI.Label(new Rect(GameController.screenWidth / 2 - 145, GameController.screenHeight / 2 - 110, 290, 400), LanguageManager.Instance.GetTextValue("Word.Congratulations"), windowGS.label);
                GUI.Label(new Rect(GameController.screenWidth / 2 - 145, GameController.screenHeight / 2 - 70, 290, 400), LanguageManager.Instance.GetTextValue("Word.YouEarned") + ": " + reward, windowGS.label);
                // Escape is tested first, so on its key-up frame the || short-circuits and the
                // button is not drawn that pass; either way HideWindow closes the popup and the
                // forward sound plays.
                if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth / 2 - 130, GameController.screenHeight / 2, dailyGS.customStyles[5].fixedWidth, dailyGS.customStyles[5].fixedHeight), string.Empty, dailyGS.customStyles[5])) {
                    HideWindow();
                    AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
                }
            } else {
                DoBackground(windowGS.customStyles[4], string.Empty, 0f);
                GUI.Label(new Rect(GameController.screenWidth / 2 - 240, GameController.screenHeight / 2 - 100, 500, 400), LanguageManager.Instance.GetTextValue("Word.LoginToEarn1"), windowGS.label);
                if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth / 2 - 130, GameController.screenHeight / 2 + 50, dailyGS.customStyles[5].fixedWidth, dailyGS.customStyles[5].fixedHeight), string.Empty, dailyGS.customStyles[5])) {
                    HideWindow();
                    AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Opens the popup and blocks popping; HideWindow undoes both.
    /// </summary>
    private void ShowWindow() {
        window = true;
        canPop = false;
    }

    private void HideWindow() {
        window = false;
        canPop = true;
    }

    public override void OnPop() {
    }

    /// <summary>
    /// Due when no more than 2 runs were skipped and the run total has reached nextReview; e.g.
    /// runsSkipped 1, runsTotal 10 and nextReview 10 give true, while runsSkipped 3 gives false.
    /// </summary>
    private bool CheckToReview() {
        bool reviewDue = false;

        if (GameController.main.runsSkipped <= 2 && GameController.main.runsTotal >= GameController.main.nextReview) {
            reviewDue = true;
        }

        return reviewDue;
    }

}
