/*
 * Draws an immediate-mode upgrades screen that shows one entry of
 * GameController.main.powerupUpgrades at a time, with its name, cost, current and next
 * description, level pips and icon, and lets the player spend totalDreams to raise that entry's
 * level up to 5. DoGUI runs on each GUI pass, and the buy button opens a dialog through
 * ShowWindow, which sets window and purchase and clears canPop until HideWindow runs. While window
 * is true, the buy, prev, next and back buttons take no action. Until UpgradesTutorialShown is
 * set, the controls drawn after the background are disabled, and only the tutorial overlay's OK
 * button responds. DoGUI returns a CustomizeGUIWindow with the same offset to leave the screen, or
 * null to stay, and OnPop saves the game.
 */
using UnityEngine;
using SmartLocalization;
using DeltaDNA;

public class UpgradesGUIWindow : BaseGUI {
	
	private GUISkin buttonGS;
	private GUISkin windowGS;
	private Texture2D coinTex;
	
	/// <summary>
	/// Index of the upgrade being shown. It is shared by powerupUpgrades and icons, and the prev
	/// and next buttons wrap it around.
	/// </summary>
	private int tab;
	/// <summary>
	/// Starts at 0, so the overlay shows page key "Tutorial.Upgrades00" and then
	/// "Tutorial.Upgrades01" before it marks the tutorial done.
	/// </summary>
	private int tutorialPage;
	
	/// <summary>
	/// window is true while the dialog is open. purchase picks its content: true shows the purchase
	/// confirmation, and false shows the not-enough-dreams message.
	/// </summary>
	public bool window;
	public bool purchase;
	
	/// <summary>
	/// Read as icons[tab], so each slot pairs with the powerupUpgrades entry at the same index.
	/// </summary>
	private Texture2D[] icons = new Texture2D[8];
	
	public UpgradesGUIWindow(int offset = 0) {
		this.offset = offset;
		mainGS = Resources.Load("Upgrades") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		windowGS = Resources.Load("Window") as GUISkin;
		coinTex = Resources.Load("dream_64x64") as Texture2D;
		
		icons[0] = Resources.Load ("Upgrades/dream-delveV3") as Texture2D;
		icons[1] = Resources.Load ("Upgrades/magnet_rangeV3") as Texture2D;
		icons[2] = Resources.Load ("Upgrades/magnet_timeV3") as Texture2D;
		icons[3] = Resources.Load ("Upgrades/dashV2") as Texture2D;
		icons[4] = Resources.Load ("Upgrades/armorV3") as Texture2D;
		icons[5] = Resources.Load ("Upgrades/shieldV3") as Texture2D;
		icons[6] = Resources.Load ("Upgrades/deflectionV3") as Texture2D;
		icons[7] = Resources.Load ("Upgrades/slamV3") as Texture2D;
		
		backBGOffset = new Rect (0.18f, 0.12f, 0.65f, 0.82f);
	}
	
	public override void DoUpdate () {
	}
	
	public override BaseGUI DoGUI (int x = 0, int y = 0) {
		DoBackground(mainGS.customStyles[0], LanguageManager.Instance.GetTextValue("Name.Upgrades"), 0);
		
		// Turning GUI.enabled off here greys out every control drawn below until the tutorial
		// block turns it back on.
		if(!GameController.main.UpgradesTutorialShown) {
			GUI.enabled = false;
		}
		
		// Level 5 is the cap. powerupCosts is indexed by the current level, so an entry at level 2
		// costs powerupCosts[2] to reach level 3.
		if(GameController.main.powerupUpgrades[tab].level < 5 && !window) {
			if(GUI.Button (new Rect(GameController.screenWidth/2f, (GameController.screenHeight/2f) + 63, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Word.StorePurchase"), buttonGS.customStyles[22])) {
				// Affordability is only checked here. No dreams are deducted until Yes is pressed
				// in the dialog.
				if(GameController.main.totalDreams >= GameController.main.powerupUpgrades[tab].powerupCosts[GameController.main.powerupUpgrades[tab].level]) {
					AudioController.Play2dAudio(AudioController.main.menuForward[0]);
					ShowWindow(true);
				} else {
					AudioController.Play2dAudio(AudioController.main.menuBack[0]);
					ShowWindow(false);
				}
			}
		}
		
		// Prev
		if(GUI.Button (new Rect((GameController.screenWidth/2f) - 445, (GameController.screenHeight/2f) - 87, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), string.Empty, buttonGS.customStyles[1]) && !window) {
			tab--;
			// Wraps from the first entry to the last, so with 8 entries tab goes from 0 to 7.
			if(tab < 0) {
				tab = GameController.main.powerupUpgrades.Length - 1;
			}
			AudioController.Play2dAudio(AudioController.main.menuSide[0]);
		}
		
		// Next
		if(GUI.Button (new Rect((GameController.screenWidth/2f) + 310, (GameController.screenHeight/2f) - 87, buttonGS.customStyles[2].fixedWidth, buttonGS.customStyles[2].fixedHeight), string.Empty, buttonGS.customStyles[2]) && !window) {
			tab++;
			if(tab > GameController.main.powerupUpgrades.Length - 1) {
				tab = 0;
			}
			AudioController.Play2dAudio(AudioController.main.menuSide[0]);
		}
		
		// One indicator dot per upgrade, 30 px apart from 245 px left of centre. Style 4 marks the
		// current tab and style 3 marks the rest.
		for(int i=0; i<GameController.main.powerupUpgrades.Length; i++) {
			if(i != tab) {
				GUI.Label (new Rect((GameController.screenWidth/2f) - 245 + (i * 30), (GameController.screenHeight/2f) + 205, buttonGS.customStyles[3].fixedWidth, buttonGS.customStyles[3].fixedHeight), string.Empty, buttonGS.customStyles[3]);
			} else {
				GUI.Label (new Rect((GameController.screenWidth/2f) - 245 + (i * 30), (GameController.screenHeight/2f) + 205, buttonGS.customStyles[4].fixedWidth, buttonGS.customStyles[4].fixedHeight), string.Empty, buttonGS.customStyles[4]);
			}
		}
		
		GUI.Label (new Rect((GameController.screenWidth/2f) - 130, (GameController.screenHeight/2f) - 185, 400, 50), LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupName), mainGS.label);

		if(GameController.main.powerupUpgrades[tab].level < 5) {
			GUI.Label (new Rect((GameController.screenWidth/2f) - 130, (GameController.screenHeight/2f) - 155, 380, 50), "   " + GameController.main.powerupUpgrades[tab].powerupCosts[GameController.main.powerupUpgrades[tab].level], mainGS.label);
			GUI.DrawTexture (new Rect((GameController.screenWidth/2f) - 128, (GameController.screenHeight/2f) - 155, 32, 32), coinTex);
			
			// The localisation key is the description key with the level number appended. At level
			// 2 this line reads key "…2", and the Next line reads "…3".
			GUI.Label (new Rect((GameController.screenWidth/2f) - 155, (GameController.screenHeight/2f) - 125, 455, 200), LanguageManager.Instance.GetTextValue("Word.Current") + ": " + LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupDescription + GameController.main.powerupUpgrades[tab].level), mainGS.label);
			GUI.Label (new Rect((GameController.screenWidth/2f) - 155, (GameController.screenHeight/2f) - 65, 455, 200), LanguageManager.Instance.GetTextValue("Word.Next") + ": " + LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupDescription + (GameController.main.powerupUpgrades[tab].level + 1)), mainGS.label);
		} else {
			// At max level only the current description is shown, since no higher-level key is
			// read.
			GUI.Label (new Rect((GameController.screenWidth/2f) - 130, (GameController.screenHeight/2f) - 125, 380, 200), LanguageManager.Instance.GetTextValue("Word.Current") + ": " + LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupDescription + GameController.main.powerupUpgrades[tab].level), mainGS.label);
		}
		
		// Each upgrade has a general text under its name key plus "Util".
		GUI.Label (new Rect((GameController.screenWidth/2f) - 255, (GameController.screenHeight/2f) - 5, 505, 200), LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupName + "Util"), mainGS.label);
		
		// Draws one filled pip per level gained, 40 px apart, so level 0 shows none.
		for(int i=0;i<GameController.main.powerupUpgrades[tab].level;i++) {
			GUI.Label (new Rect((GameController.screenWidth/2f) - 284 + (i * 40), (GameController.screenHeight/2f) + 119, mainGS.customStyles[1].fixedWidth, mainGS.customStyles[1].fixedHeight), string.Empty, mainGS.customStyles[1]);
		}
		
		GUI.DrawTexture (new Rect((GameController.screenWidth/2f) - 265, (GameController.screenHeight/2f) - 165, 100, 100), icons[tab]);
		
		// An invisible button over the dreams counter, whose box is drawn in the same rect below,
		// opens the customize screen. Subtracting m03/m00 cancels the GUI matrix translation in
		// scaled units, pinning it to the screen's left edge.
		if(GUI.Button (new Rect(-20 - (GUI.matrix.m03 / GUI.matrix.m00), -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), string.Empty, GUIStyle.none)) {
			return new CustomizeGUIWindow(offset);
		}
		
		GUI.Box (new Rect(-20 - (GUI.matrix.m03 / GUI.matrix.m00), -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), GameController.main.totalDreams.ToString(), buttonGS.customStyles[12]);
		
		GUI.Label (new Rect(365 - (GUI.matrix.m03 / GUI.matrix.m00), -1 + offset, buttonGS.customStyles[18].fixedWidth, buttonGS.customStyles[18].fixedHeight), string.Empty + GameController.main.totalGems, buttonGS.customStyles[18]);
		
		// The dialog is drawn after the page controls, so it appears on top of them.
		if(window) {
			if(purchase) {
				GUI.Box (new Rect((GameController.screenWidth - windowGS.customStyles[0].fixedWidth)/2, (GameController.screenHeight - windowGS.customStyles[0].fixedHeight)/2, windowGS.customStyles[0].fixedWidth, windowGS.customStyles[0].fixedHeight), string.Empty, windowGS.customStyles[0]);
			} else {
				GUI.Box (new Rect((GameController.screenWidth - windowGS.customStyles[1].fixedWidth)/2, (GameController.screenHeight - windowGS.customStyles[1].fixedHeight)/2, windowGS.customStyles[1].fixedWidth, windowGS.customStyles[1].fixedHeight), string.Empty, windowGS.customStyles[1]);
			}
			
			if(purchase) {
				GUI.Label (new Rect((GameController.screenWidth - 290)/2, ((GameController.screenHeight - 400)/2) + 90, 290, 400), LanguageManager.Instance.GetTextValue("Word.Purchase") + " " + LanguageManager.Instance.GetTextValue(GameController.main.powerupUpgrades[tab].powerupName) + "?", windowGS.label);
			} else {
				GUI.Label (new Rect((GameController.screenWidth - 290)/2, ((GameController.screenHeight - 400)/2) + 90, 290, 400), LanguageManager.Instance.GetTextValue("Upgrades.NotEnoughDreams"), windowGS.label);
			}
			
			// In not-enough mode, Yes leaves for the customize screen. In purchase mode, it closes
			// the dialog and buys the upgrade.
			if(GUI.Button (new Rect((GameController.screenWidth/2f) - 145, (GameController.screenHeight/2f) + 30, windowGS.customStyles[2].fixedWidth, windowGS.customStyles[2].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Yes"), buttonGS.customStyles[24])) {
				HideWindow();
				AudioController.Play2dAudio(AudioController.main.menuBuy[0]);
				if(purchase) {
					// The cost and both event levels are read before level++ runs, so the old
					// level decides the price. Moving the increment earlier would charge the next
					// tier's cost.
					GameController.main.totalDreams -= GameController.main.powerupUpgrades[tab].powerupCosts[GameController.main.powerupUpgrades[tab].level];
					var e = new EventBuilder()
						.AddParam("skillName", GameController.main.powerupUpgrades[tab].powerupName)
					        .AddParam("currentSkillLevel", GameController.main.powerupUpgrades[tab].level)
					        .AddParam("newSkillLevel", GameController.main.powerupUpgrades[tab].level + 1);
					DDNA.Instance.RecordEvent("skillUpgraded", e);
					GameController.main.powerupUpgrades[tab].level++;
				} else {
					return new CustomizeGUIWindow(offset);
				}
			}
			
			// The Escape key or the No button closes the dialog without changing anything.
			if(Input.GetKeyUp(KeyCode.Escape) || GUI.Button (new Rect((GameController.screenWidth/2f) + 5, (GameController.screenHeight/2f) + 30, windowGS.customStyles[3].fixedWidth, windowGS.customStyles[3].fixedHeight), LanguageManager.Instance.GetTextValue("Word.No"), buttonGS.customStyles[23])) {
				HideWindow();
				AudioController.Play2dAudio(AudioController.main.menuBack[0]);
			}
		}
		
		// The overlay turns GUI.enabled back on just before drawing its own box, so only its OK
		// button works.
		if(!GameController.main.UpgradesTutorialShown) {
			GUI.enabled = true;
			GUIStyle tutorialLabel = new GUIStyle();
			tutorialLabel.fontSize = 24;
			tutorialLabel.wordWrap = true;
			tutorialLabel.normal.textColor = new Color(240f/255f, 90f/255f, 36f/255f);
			GUI.Box (new Rect((GameController.screenWidth - 500)/2, (GameController.screenHeight - 300)/2, 500, 300), string.Empty, mainGS.customStyles[2]);
			GUI.Label (new Rect((GameController.screenWidth/2f) - 125, (GameController.screenHeight/2f) - 95, 300, 450), LanguageManager.Instance.GetTextValue("Tutorial.Upgrades0" + tutorialPage), tutorialLabel);
			if(GUI.Button (new Rect((GameController.screenWidth/2f) - 65, (GameController.screenHeight/2f) + 100, buttonGS.customStyles[23].fixedWidth, buttonGS.customStyles[23].fixedHeight), "OK", buttonGS.customStyles[23])) {
				// Page 1 is the last page. Finishing it adds "Upgrades" to ShownTutorials and sets
				// the flag that lifts the disabling above and makes OnBack draw its button.
				if(tutorialPage == 1) {
					GameController.main.ShownTutorials += "Upgrades";
					GameController.main.UpgradesTutorialShown = true;
				} else {
					tutorialPage++;
				}
			}
		}
		
		return null;
	}
	
	public override bool OnBack (int x = 0, int y = 0) {
		// Short-circuit order matters: while the tutorial is pending, no Back button is drawn.
		// While the dialog is open, the button is drawn but returns false.
		if(GameController.main.UpgradesTutorialShown && GUI.Button (new Rect(GameController.screenWidth/2f, (GameController.screenHeight/2f) + 157, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]) && !window) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Saving when the screen is popped persists the spent dreams and the raised levels.
	/// </summary>
	public override void OnPop () {
		GameController.main.SaveGame();
	}
	
	/// <summary>
	/// Clearing canPop keeps the screen from being popped while the dialog is open, and HideWindow
	/// restores it.
	/// </summary>
	private void ShowWindow(bool canPurchase) {
		window = true;
		canPop = false;
		purchase = canPurchase;
	}
	
	private void HideWindow() {
		window = false;
		canPop = true;
	}
}
