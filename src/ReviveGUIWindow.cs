/*
 * Shows the revive offer after a death: a 5 s countdown, a button priced in dreams, an optional
 * rewarded-ad button, and a pulsing main button that is free while revive charges remain and
 * otherwise costs gems. Each revive choice starts the Revive coroutine. Revive grows a flash to
 * cover the screen, resets the player at its peak, shrinks the flash and writes back the pickup
 * and death counts. DoUpdate slides the panel in and turns the static ad_Revive flag into a
 * WatchAd call. Skip or an expired countdown hands over to ResultsGUIWindow.
 */
using UnityEngine;
using System.Collections;
using System;
using SmartLocalization;
using System.Collections.Generic;

public class ReviveGUIWindow : BaseGUI {
    private GUISkin buttonGS;
    /// <summary>
    /// Starts 2000 units above its rest position and DoUpdate eases it to 0.
    /// </summary>
    private float windowYOffset = -2000f;
    /// <summary>
    /// Holds a duration until the constructor adds Time.time; after that it is the absolute
    /// deadline.
    /// </summary>
    private float countdown = 5f;
    private bool reviving;
    /// <summary>
    /// Set by Revive each frame while the flash is running; empty until then.
    /// </summary>
    private Rect flashRect = new Rect(0, 0, 0, 0);
    private Texture2D flashTex;
    private Texture2D coinTex;
    /// <summary>
    /// The screen stays covered by the skin's background until the player is reset mid-flash.
    /// </summary>
    private bool blackScreen = true;

    private Rect screenRect;

    private float scale = 1;

    /// <summary>
    /// Static so it can be set without an instance; DoUpdate consumes it.
    /// </summary>
    public static bool ad_Revive = false;

    public ReviveGUIWindow() {
        mainGS = Resources.Load("Revive") as GUISkin;
        buttonGS = Resources.Load("SharedButtons") as GUISkin;
        coinTex = Resources.Load("dream_64x64") as Texture2D;
        flashTex = Resources.Load("particleTexture") as Texture2D;

        // Inverts the GUI matrix translation (m03, m13) and scale (m00) so the rect spans the real
        // screen in GUI units, with a 1-unit margin; e.g. scale 0.5 and no translation on 1280x720
        // gives (-1, -1, 2562, 1442).
        screenRect = new Rect(-GUI.matrix.m03 / GUI.matrix.m00 - 1, -GUI.matrix.m13 / GUI.matrix.m00 - 1, Screen.width / GUI.matrix.m00 + 2, Screen.height / GUI.matrix.m00 + 2);

        countdown += Time.time;

        CustomizeController.main._BreakGOLinks();
    }

    public override void DoUpdate() {
        if (windowYOffset != 0) {
            // Each frame closes 10 * deltaTime of the gap, about 17% at 60 fps, and snaps to 0
            // once within 0.1.
            windowYOffset = Mathf.Lerp(windowYOffset, 0, 10 * Time.deltaTime);
            if (windowYOffset > -0.1f) {
                windowYOffset = 0;
            }
        }

        // The flag is only consumed while no revive is running, so a flag set mid-revive waits;
        // clearing it first means each set triggers one WatchAd.
        if (reviving == false && ad_Revive == true) {
            ad_Revive = false;
            WatchAd();
        }
    }

    public override BaseGUI DoGUI(int x = 0, int y = 0) {
        Matrix4x4 originalMatrix = GUI.matrix;
        // Screen centre converted into GUI units and shifted by windowYOffset, used as the pivot
        // for the button pulse.
        Vector2 originalPivot = new Vector2((Screen.width / 2 - GUI.matrix.m03) / GUI.matrix.m00, (Screen.height / 2 - GUI.matrix.m13 + windowYOffset) / GUI.matrix.m00);

        // The sum of the two ping-pongs ranges 0 to 0.75, so the target scale sits between 1 and
        // 1.75. The lerp rate divides by the current scale and by oscillation + 0.1, so it eases
        // faster near the low point.
        float oscilation = Mathf.PingPong(Time.time - countdown, 0.5f);
        float halfscillation = Mathf.PingPong(Time.time - countdown, 0.25f);
        oscilation = oscilation + halfscillation;

        scale = Mathf.Lerp(scale, oscilation + 1, Time.deltaTime / scale / (oscilation + 0.1f));

        if (blackScreen) {
            GUI.DrawTexture(screenRect, mainGS.customStyles[0].normal.background);
        }

        if (reviving == false) {
            // Seconds left, rounded up: 4.2 s left shows 5.
            GUI.Label(new Rect(GameController.screenWidth / 2 - 128, GameController.screenHeight / 2 - 185 + windowYOffset, 250, 50), ((int)Mathf.Ceil(countdown - Time.time)).ToString(), mainGS.customStyles[5]);

            if (GUI.Button(new Rect(GameController.screenWidth / 2 - 125, GameController.screenHeight / 2 + windowYOffset - 275, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), "" + GameController.main.ReviveDreamCost, buttonGS.customStyles[22])) {
                // A click with too few dreams does nothing; this button is never disabled.
                if (GameController.main.totalDreams >= GameController.main.ReviveDreamCost) {
                    DreamRevive();
                }
            }
            GUI.Label(new Rect(GameController.screenWidth / 2 - 110, GameController.screenHeight / 2 + windowYOffset - 265, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), coinTex);

            // Offered once per run, since WatchAd sets ReviveAdWatched and ResultsGUIWindow clears
            // it, and only when the placement exists and reports content.
            if (!GameController.main.ReviveAdWatched && AdAnalyticsController.revivePlacement != null && AdAnalyticsController.revivePlacement.IsContentAvailable()) {
                if (GUI.Button(new Rect(GameController.screenWidth / 2 - 125, GameController.screenHeight / 2 + windowYOffset - 375, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), "WATCH AD", buttonGS.customStyles[22])) {
                    AdAnalyticsController.ShowRevivePlacement();
                }
            }

            // Gem revive when no free charge remains; a death count of -1 falls to the free branch
            // instead. The cost is deathCountThisRun + 1, so with 2 earlier deaths it costs 3 gems
            // and the button is disabled while totalGems is below 3.
            if (GameController.main.revive.count < 1 && PlayerControl.main.deathCountThisRun != -1) {

                GUI.Label(new Rect(GameController.screenWidth / 2 - 68, GameController.screenHeight / 2 + 130 + windowYOffset, 350, 50), (PlayerControl.main.deathCountThisRun + 1).ToString(), mainGS.customStyles[4]);

                // Scales only the main button about the pivot; the matrix is put back right after
                // it.
                GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), originalPivot);

                if (GameController.main.totalGems < PlayerControl.main.deathCountThisRun + 1) {
                    GUI.enabled = false;
                }
                if (GUI.Button(new Rect(GameController.screenWidth / 2 - 100, GameController.screenHeight / 2 - 100 + windowYOffset, mainGS.customStyles[3].fixedWidth, mainGS.customStyles[3].fixedHeight), string.Empty, mainGS.customStyles[3])) {
                    GameController.main.totalGems -= (PlayerControl.main.deathCountThisRun + 1);
					
					DeltaDNA.EventBuilder eb = new DeltaDNA.EventBuilder()
					.AddParam("wasRespawn", true)
						.AddParam("respawnType", "Gems")
						.AddParam("respawnCost", PlayerControl.main.deathCountThisRun + 1);
					DeltaDNA.DDNA.Instance.RecordEvent("playerSpawned", eb);
					
                    MenuGUI.main.StartCoroutine(Revive());
                }
                if (GameController.main.totalGems < PlayerControl.main.deathCountThisRun + 1) {
                    GUI.enabled = true;
                }

                GUI.matrix = originalMatrix;
				
            } else {
                GUI.Label(new Rect(GameController.screenWidth / 2 - 128 - 50, GameController.screenHeight / 2 + 130 + windowYOffset, 350, 50), LanguageManager.Instance.GetTextValue("Word.Free"), mainGS.customStyles[5]);

                GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), originalPivot);

                if (GUI.Button(new Rect(GameController.screenWidth / 2 - 100, GameController.screenHeight / 2 - 100 + windowYOffset, mainGS.customStyles[3].fixedWidth, mainGS.customStyles[3].fixedHeight), string.Empty, mainGS.customStyles[3])) {
                    GameController.main.revive.count--;
                    MenuGUI.main.StartCoroutine(Revive());
					
					// DELTA DNA
					DeltaDNA.EventBuilder eb = new DeltaDNA.EventBuilder()
						.AddParam("wasRespawn", true)
							.AddParam("respawnType", "Free");
					DeltaDNA.DDNA.Instance.RecordEvent("playerSpawned", eb);
                }

                GUI.matrix = originalMatrix;
            }

			
			if (GUI.Button(new Rect(GameController.screenWidth / 2 - 125, GameController.screenHeight / 2 + 225 + windowYOffset, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Skip") , buttonGS.customStyles[22])) {
				Time.timeScale = 1;
                PlayerControl.main.postRevive = true;
                return new ResultsGUIWindow();
			}
			
            // This check sits inside the not-reviving branch, so once a revive starts the timeout
            // can no longer fire.
            if (!reviving && countdown < Time.time) {
                Time.timeScale = 1;
                PlayerControl.main.postRevive = true;
                return new ResultsGUIWindow();
            }

            // Currency counters are pinned to the real screen's left edge by subtracting the
            // matrix's x translation in GUI units.
            GUI.Box(new Rect(-20 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), GameController.main.totalDreams.ToString(), buttonGS.customStyles[12]);
            GUI.Label(new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[18].fixedWidth, buttonGS.customStyles[18].fixedHeight), string.Empty + GameController.main.totalGems, buttonGS.customStyles[18]);
        } else {
            // While reviving, only the flash is drawn.
            GUI.DrawTexture(flashRect, flashTex);
        }

        return null;
    }

    public override bool OnBack(int x = 0, int y = 0) {
        return false;
    }

    public override void OnPop() {
    }

    /// <summary>
    /// Grows the flash at 200000 units/s until it reaches 40000 (about 0.2 s), swaps the player at
    /// full cover, then shrinks it at 400000 units/s (about 0.1 s). The 2.06 divisor keeps the
    /// square roughly centred on a point at 20% width and half height.
    /// </summary>
    public IEnumerator Revive() {
        reviving = true;
		
		AchievementController.main.AddRevive();

        float size = 0;

        while (size < 40000) {
            flashRect = new Rect(GameController.screenWidth * 0.2f - size / 2.06f, GameController.screenHeight / 2 - size / 2.06f, size, size);
            size += Time.deltaTime * 200000;
            yield return null;
        }

        GameObject sword = GameObject.FindGameObjectWithTag("Sword");
        if (sword) {
            UnityEngine.Object.Destroy(sword);
        }

        // The counts are captured before the reset calls and written back after the flash, so the
        // reset cannot change them; the death count is stored plus one. WatchAd and DreamRevive
        // subtract one before starting this, so unless other code changes the count during the
        // flash, those revives leave it unchanged while gem and free revives raise it by one.
        int savedPickupCount = PlayerControl.main.pickupCount;
        int savedDeathCount = PlayerControl.main.deathCountThisRun + 1;
        CustomizeController.main._ResetModel();
        GameController.main.playerControl._ReviveSlam();
        // Uncovers the game behind the flash for its shrinking half.
        blackScreen = false;

        while (size > 0) {
            flashRect = new Rect(GameController.screenWidth * 0.2f - size / 2.06f, GameController.screenHeight / 2 - size / 2.06f, size, size);
            size -= Time.deltaTime * 400000;
            yield return null;
        }

        PlayerControl.main.pickupCount = savedPickupCount;
        PlayerControl.main.deathCountThisRun = savedDeathCount;
        MenuGUI.main._ResetInGameGUI();
	}

    public void WatchAd() {      
        MenuGUI.main.StartCoroutine(Revive());
        // Marks the ad as used for this run so its button is not offered again.
        GameController.main.ReviveAdWatched = true;
        PlayerControl.main.deathCountThisRun--;

		DeltaDNA.EventBuilder eb = new DeltaDNA.EventBuilder()
			.AddParam("wasRespawn", true)
				.AddParam("respawnType", "AdWatched");
		DeltaDNA.DDNA.Instance.RecordEvent("playerSpawned", eb);
    }

    public void DreamRevive() {
        MenuGUI.main.StartCoroutine(Revive());
        GameController.main.totalDreams -= GameController.main.ReviveDreamCost;
		
		DeltaDNA.EventBuilder eb = new DeltaDNA.EventBuilder()
			.AddParam("wasRespawn", true)
				.AddParam("respawnType", "Coins")
				.AddParam("respawnCost", GameController.main.ReviveDreamCost);
		DeltaDNA.DDNA.Instance.RecordEvent("playerSpawned", eb);
		
		
        // The cost rises 50% per dream revive with truncation: 1000, 1500, 2250, 3375.
        // ResultsGUIWindow resets it to 1000.
        GameController.main.ReviveDreamCost = (int)(GameController.main.ReviveDreamCost * 1.5);
        PlayerControl.main.deathCountThisRun--;
    }
}
