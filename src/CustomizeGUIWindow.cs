/*
 * Runs a customize-and-shop screen in Unity IMGUI. Tab 0 is a currency bank that sells Unibiller
 * consumables on a strip the user can drag and fling sideways. Tabs 1 to 6 page through the
 * CustomizeController lists (hats, arms, legs, swords, the picked model's skins, models), where
 * the user can preview an entry, buy it with in-game coins or gems, and select it. DoUpdate runs
 * each frame for time tracking and strip motion, while DoGUI draws and handles clicks, sharing
 * tab, item and the two dialog flags. The constructor creates the preview camera and subscribes to
 * purchase events, and OnPop undoes both, restores saved gear and saves the game.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

/// <summary>
/// Builds on BaseGUI, which supplies the offset, mainGS and canPop members used here.
/// </summary>
public class CustomizeGUIWindow : BaseGUI {
	
	private GUISkin buttonGS, windowGS, purchaseGS;
	/// <summary>
	/// tab 0 is the bank and 1 to 6 are the gear categories. item indexes the full list of the
	/// current tab, so on tabs 1 to 4 it can point past entries belonging to other models. bankTab
	/// picks which page of bank products is shown, and tutorialPage counts tutorial pages.
	/// </summary>
	private int tab, bankTab, item, curentModel, tutorialPage;
	/// <summary>
	/// cameraRect ends up in screen pixels and is converted to a normalized viewport rect in the
	/// constructor; cameraRectOrig supplies only the starting size.
	/// </summary>
	private Rect cameraRect, cameraRectOrig = new Rect(Screen.width/2+27, Screen.height/2-139, 332, 271);
	private CustomizeScene cs;
	/// <summary>
	/// window is the purchase confirmation dialog and MoreWindow the not-enough-currency dialog.
	/// While either is open, tab changes are ignored and canPop is false.
	/// </summary>
	public bool window, MoreWindow;
	private Texture2D coinTex, gemTex;
	
	/// <summary>
	/// bankRect is in virtual GUI units, and scrollAreaMouse is the same area in screen pixels for
	/// hit tests. prevMousePos is a 20x20 box around the press point, in Input.mousePosition
	/// coordinates (y counted from the bottom).
	/// </summary>
	private Rect bankRect = new Rect(GameController.screenWidth/2-320, GameController.screenHeight/2-135, 725, 295), scrollAreaMouse, prevMousePos = new Rect();
	private bool mouseDown;
	/// <summary>
	/// Drag anchors: the screen X at press time and the strip offset at press time.
	/// </summary>
	private int mouseXPos, scrollXPos;
	/// <summary>
	/// acceleration is the strip's per-frame drift after a fling, and it decays toward zero in
	/// DoUpdate.
	/// </summary>
	private float acceleration, storeStartTime;
	/// <summary>
	/// Only x is used: the bank strip's horizontal offset, clamped to the range -840 to 0 while
	/// drawing.
	/// </summary>
	private Vector2 subWindowV2 = Vector2.zero;
	/// <summary>
	/// Last two mouse X samples: [0] is this frame, [1] the previous one. [0], read before the next
	/// frame shifts them, gives the release speed for the fling.
	/// </summary>
	private float[] lastMouseXPos = new float[2];
	private int dreamsPurchased, dreamsSpent;
	/// <summary>
	/// Names of gear the user declined or bought during this visit to the screen.
	/// </summary>
	private List<string> canceledItems = new List<string>(), purchasedItems = new List<string>();
	/// <summary>
	/// Seconds spent on each tab, indexed by tab.
	/// </summary>
	private float[] tabsTime;
	/// <summary>
	/// Seconds spent on each entry, indexed [tab][item]. The inner arrays are sized in the
	/// constructor in tab order 0 to 6.
	/// </summary>
	private float[][] itemsTime;
	
	/// <summary>
	/// offset is the vertical shift of the whole screen, passed on to FreeDreamsGUIWindow and used
	/// for the camera viewport and the top counters.
	/// </summary>
	public CustomizeGUIWindow(int offset = 0) {
		this.offset = offset;
		tabsTime = new float[7];
		// One timing row per tab, in the same order as the tab numbers; a row is empty when its
		// list is empty.
		itemsTime = new float[][] {
			new float[Unibiller.AllConsumablePurchasableItems.Length],
			new float[CustomizeController.main.hats.Count],
			new float[CustomizeController.main.armings.Count],
			new float[CustomizeController.main.leggings.Count],
			new float[CustomizeController.main.swords.Count],
			new float[CustomizeController.main.skins[0].skins.Count],
			new float[CustomizeController.main.models.Count],
		};
		// All skins and textures are loaded from Resources by name; an asset that is missing or of
		// the wrong type becomes null through the as cast.
		mainGS = Resources.Load("Customize") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		windowGS = Resources.Load("Window") as GUISkin;
		purchaseGS = Resources.Load("Purchase") as GUISkin;
		coinTex = Resources.Load("dream_64x64") as Texture2D;
		gemTex = Resources.Load("gem_64x64") as Texture2D;
		
		scrollAreaMouse = bankRect;
		// GUI.matrix.m00 is the scale from virtual units to pixels. For example, with m00 = 1.5
		// the 725x295 bank becomes 1087.5x442.5 pixels.
		scrollAreaMouse.width *= GUI.matrix.m00;
		scrollAreaMouse.height *= GUI.matrix.m00;
		// The offsets are bankRect's, so the hit area covers the drawn bank.
		scrollAreaMouse.x = Screen.width/2f - 320 * GUI.matrix.m00;
		scrollAreaMouse.y = Screen.height/2f - 135 * GUI.matrix.m00;
		
		// The preview scene is instantiated from a prefab and owned by this window; OnPop destroys
		// it.
		cs = (MonoBehaviour.Instantiate(Resources.Load("CustomizeCamera")) as GameObject).GetComponent<CustomizeScene>();
		// tab still holds its default of 0 here, so the player model starts hidden while the bank
		// tab is showing.
		if (tab == 0) cs.models[cs.playerModel].SetActive(false);
		else item = GameController.main.hatPicked;
		
		// These subscriptions must be matched by the removals in OnPop, or later purchases would
		// still reach this closed window.
		Unibiller.onPurchaseComplete += OnPurchaseComplete;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
		
		storeStartTime = Time.time;
		curentModel = GameController.main.modelPicked;
		
		// The preview is scaled by the smaller of the two screen-to-reference ratios, so it fits
		// like the letterboxed GUI. For example, with a 960x640 reference on a 1920x1080 screen,
		// the ratios are 2 and 1.6875, so the 332x271 rect becomes about 560x457 pixels.
		float widthPercentage = 1.0f * Screen.width / GameController.screenWidth;
		float heightPercentage = 1.0f * Screen.height / GameController.screenHeight;
		cameraRect = cameraRectOrig;
		if (widthPercentage < heightPercentage) {
			cameraRect.width *= widthPercentage;
			cameraRect.height *= widthPercentage;
			cameraRect.x = Screen.width/2f+27*widthPercentage;
			// offset moves the preview up together with the rest of the window, which MenuGUI draws
			// offset units higher; viewport y counts up from the bottom.
			cameraRect.y = Screen.height/2f-(139-offset)*widthPercentage;
		} else {
			cameraRect.width *= heightPercentage;
			cameraRect.height *= heightPercentage;
			cameraRect.x = Screen.width/2f+27*heightPercentage;
			cameraRect.y = Screen.height/2f-(139-offset)*heightPercentage;
		}
		

		// Camera.rect takes fractions of the screen from 0 to 1, measured from the bottom-left, so
		// each pixel value is divided by the screen size.
		cs.sceneCamera.rect = new Rect(1f*cameraRect.x/Screen.width, 1f*cameraRect.y/Screen.height, 1f*cameraRect.width/Screen.width, 1f*cameraRect.height/Screen.height);

		// Applies the saved costume to the preview and recomputes the gear bonus before the first
		// frame is drawn.
		CustomizeController.main.updateCostumeNoModel();
		GameController.main.UpdateGearBonus();
	}
	
	public override void DoUpdate() {
		
		// Time on the current tab and entry grows by the frame time; the Length check skips
		// categories that have no entries.
		tabsTime[tab] += Time.deltaTime;
		if (itemsTime[tab].Length > 0)
			itemsTime[tab][item] += Time.deltaTime;
		
		// Lerp toward 0 with t = 10·deltaTime gives an exponential decay. At 60 fps, t is about
		// 0.167, so about 83% of the speed is kept each frame.
		acceleration = Mathf.Lerp(acceleration, 0, 10*Time.deltaTime);
		// The drift is applied every frame; a new press resets it to zero, and while dragging the
		// offset is overwritten anyway.
		subWindowV2.x += acceleration;
		
		Vector3 mousePosGUI = Input.mousePosition;
		// Input.mousePosition counts y from the bottom, while GUI rects count from the top, so y
		// is flipped before testing against scrollAreaMouse.
		mousePosGUI.y = Screen.height-mousePosGUI.y;
		
		if (!mouseDown) {
			// A drag starts only on a press inside the bank area. It records the press X and the
			// current offset so later frames can move the strip by the difference.
			if (scrollAreaMouse.Contains(mousePosGUI) && Input.GetMouseButtonDown(0)) {
				mouseXPos = (int)Input.mousePosition.x;
				scrollXPos = (int)subWindowV2.x;
				mouseDown = true;
				acceleration = 0;
				
				// A 20-pixel box centered on the press point. A bank card click counts only if the
				// pointer is still inside this box, so dragging the strip does not buy anything.
				prevMousePos.x = Input.mousePosition.x - 10;
				prevMousePos.y = Input.mousePosition.y - 10;
				prevMousePos.width = 20;
				prevMousePos.height = 20;
			}
			
		} else {
			// The offset follows the pointer. For example, pressing at X = 500 with offset -280
			// and moving to X = 400 gives -380.
			subWindowV2.x = scrollXPos + Input.mousePosition.x - mouseXPos;
			if (Input.GetMouseButtonUp(0)) {
				mouseDown = false;
				// The fling speed is the pointer's movement in its last frame. For example, 412
				// against 400 gives +12 per frame, which then decays.
				acceleration = Input.mousePosition.x - lastMouseXPos[0];
			}
		}
		
		// Shifted after the drag logic, so at release time [0] still holds the previous frame's X.
		lastMouseXPos[1] = lastMouseXPos[0];
		lastMouseXPos[0] = Input.mousePosition.x;
	}

	/// <summary>
	/// Returns a window to switch to, or null to stay on this one.
	/// </summary>
	public override BaseGUI DoGUI(int x = 0, int y = 0) {
		
		// Both branches draw the same-sized frame; the bank tab uses background style 1 and the
		// gear tabs use style 0.
		if (tab == 0) GUI.Box(new Rect(GameController.screenWidth/2-mainGS.customStyles[0].fixedWidth/2, GameController.screenHeight/2-mainGS.customStyles[0].fixedHeight/2, mainGS.customStyles[0].fixedWidth, mainGS.customStyles[0].fixedHeight), LanguageManager.Instance.GetTextValue("Name.Customize"), mainGS.customStyles[1]);
		else GUI.Box(new Rect(GameController.screenWidth/2-mainGS.customStyles[0].fixedWidth/2, GameController.screenHeight/2-mainGS.customStyles[0].fixedHeight/2, mainGS.customStyles[0].fixedWidth, mainGS.customStyles[0].fixedHeight), LanguageManager.Instance.GetTextValue("Name.Customize"), mainGS.customStyles[0]);

		// Until the shop tutorial has been seen, every control drawn after this point is disabled
		// until the tutorial overlay re-enables GUI, so only its OK button responds.
		if (!GameController.main.ShopTutorialShown)
			GUI.enabled = false;
		
		// Each tab toggle acts only on a change of tab and while neither dialog is open. On a
		// change it restores the saved gear of the current model, so any preview from the previous
		// tab is dropped.
		if (GUI.Toggle(new Rect(GameController.screenWidth/2-401, GameController.screenHeight/2-226, mainGS.customStyles[2].fixedWidth, mainGS.customStyles[2].fixedHeight), tab == 0, LanguageManager.Instance.GetTextValue("Tab.Dreams"), mainGS.customStyles[2]) && tab != 0 && !window && !MoreWindow) {
			tab = 0;
			item = 0;
			cs.UpdateFullModel(curentModel);
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			// After restoring the saved gear, the player model is hidden because the bank tab
			// shows no preview.
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			cs.models[cs.playerModel].SetActive(false);
			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2-271, GameController.screenHeight/2-204, mainGS.customStyles[3].fixedWidth, mainGS.customStyles[3].fixedHeight), tab == 1, LanguageManager.Instance.GetTextValue("Tab.Head"), mainGS.customStyles[3]) && tab != 1 && !window && !MoreWindow) {
			// Leaving the bank tab shows the player model again, which the bank tab had hidden.
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			tab = 1;
			// The entry is found by the picked hat's ID, so item is a full-list index and not a
			// position among filtered entries.
			item = ArrayExtensions.FindIDIndex(CustomizeController.main.hats, GameController.main.hatPicked);
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2-155, GameController.screenHeight/2-204, mainGS.customStyles[4].fixedWidth, mainGS.customStyles[4].fixedHeight), tab == 2, LanguageManager.Instance.GetTextValue("Tab.Arms"), mainGS.customStyles[4]) && tab != 2 && !window && !MoreWindow) {
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			tab = 2;
			item = ArrayExtensions.FindIDIndex(CustomizeController.main.armings, GameController.main.armingPicked);
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2-38, GameController.screenHeight/2-204, mainGS.customStyles[5].fixedWidth, mainGS.customStyles[5].fixedHeight), tab == 3, LanguageManager.Instance.GetTextValue("Tab.Legs"), mainGS.customStyles[5]) && tab != 3 && !window && !MoreWindow) {
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			tab = 3;
			item = ArrayExtensions.FindIDIndex(CustomizeController.main.leggings, GameController.main.leggingPicked);
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2+79, GameController.screenHeight/2-204, mainGS.customStyles[6].fixedWidth, mainGS.customStyles[6].fixedHeight), tab == 4, LanguageManager.Instance.GetTextValue("Tab.Weap"), mainGS.customStyles[6]) && tab != 4 && !window && !MoreWindow) {
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			tab = 4;
			item = ArrayExtensions.FindIDIndex(CustomizeController.main.swords, GameController.main.swordPicked);
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2+196, GameController.screenHeight/2-225, mainGS.customStyles[7].fixedWidth, mainGS.customStyles[7].fixedHeight), tab == 5, LanguageManager.Instance.GetTextValue("Tab.Skin"), mainGS.customStyles[7]) && tab != 5 && !window && !MoreWindow) {
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			tab = 5;
			// Skins come from the picked model's own skin list.
			item = ArrayExtensions.FindIDIndex(CustomizeController.main.skins[GameController.main.modelPicked].skins, GameController.main.skinPicked);
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		if (GUI.Toggle(new Rect(GameController.screenWidth/2+311, GameController.screenHeight/2-226, mainGS.customStyles[8].fixedWidth, mainGS.customStyles[8].fixedHeight), tab == 6, LanguageManager.Instance.GetTextValue("Tab.Model"), mainGS.customStyles[8]) && tab != 6 && !window && !MoreWindow) {
			if (tab == 0) cs.models[cs.playerModel].SetActive(true);
			
			// The game is saved before entering the model tab; there item is the model index
			// itself.
			GameController.main.SaveGame();
			tab = 6;
			item = GameController.main.modelPicked;
			cs.UpdateFullModel(curentModel);
			
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		// Draws the pager dots: one for each entry available to the picked model, eight per row
		// and 30 units apart. The filled dot sits at CCStacked(). For example, with 11 entries the
		// second row has three dots, and position 9 lands in row 1, column 1. On tab 0 CCLength is
		// 0, so no dots are drawn.
		for (int i = 0; i < CCLength(); i++) {
			int row = (i)/8;
			if (i != CCStacked()) {
				GUI.Label(new Rect(GameController.screenWidth/2+72+(i-row*8)*30, GameController.screenHeight/2+170+row*30, buttonGS.customStyles[3].fixedWidth, buttonGS.customStyles[3].fixedHeight), string.Empty, buttonGS.customStyles[3]);
			} else
				GUI.Label(new Rect(GameController.screenWidth/2+72+(i-row*8)*30, GameController.screenHeight/2+170+row*30, buttonGS.customStyles[4].fixedWidth, buttonGS.customStyles[4].fixedHeight), string.Empty, buttonGS.customStyles[4]);
		}
		
		// The bank is drawn only when Unibiller is initialized without errors. If it is
		// initialized but there are no products or UnibillerCheck fails, tab 0 shows neither
		// products nor the warning.
		if (tab == 0 && Unibiller.Errors.Length < 1 && Unibiller.Initialised) {
			if (Unibiller.AllConsumablePurchasableItems.Length > 0 && UnibillerCheck()) {
				GUI.BeginGroup(bankRect);

				// Shows Length−5 products starting at bankTab·5. For example, with ten products
				// page 0 shows 0 to 4 and page 1 shows 5 to 9.
				for (int i=0+bankTab*5; i<Unibiller.AllConsumablePurchasableItems.Length-5+bankTab*5; i++) {
					// Each card is 260 wide and placed every 280 units, shifted by the strip
					// offset.
					GUI.BeginGroup(new Rect((i-bankTab*5)*(280)+subWindowV2.x, 0, 260, 280));
					
					GUI.Box(new Rect(0, 0, 260, 280), string.Empty, mainGS.customStyles[10]);
					
					GUI.Label(new Rect(0, 215, 260, 50),  Unibiller.AllConsumablePurchasableItems[i].localizedPriceString, mainGS.customStyles[9]);
					GUI.Label(new Rect(0, 185, 260, 50), LanguageManager.Instance.GetTextValue(Unibiller.AllConsumablePurchasableItems[i].description), mainGS.customStyles[9]);
					
					// Each product index has its own button style in purchaseGS. Both the release
					// point and prevMousePos use Input coordinates, so the containment test
					// compares like with like.
					if (GUI.Button(new Rect(10, -10, 240, 240), string.Empty, purchaseGS.customStyles[i]) && prevMousePos.Contains(Input.mousePosition))
						Unibiller.initiatePurchase(Unibiller.AllConsumablePurchasableItems[i], string.Empty);
					
					GUI.EndGroup();
				}
				GUI.EndGroup();
				// The clamp is applied after drawing, so an overshoot from a fling shows for one
				// frame. The strip scrolls at most three card widths (3 × 280 = 840) to the left.
				subWindowV2.x = Mathf.Clamp (subWindowV2.x, -840, 0);
				// Switches between the two product pages; styles 11 and 12 show which page is
				// active. The offset is reset so the new page starts at its first card.
				if (GUI.Button(new Rect(GameController.screenWidth/2-407, GameController.screenHeight/2-62, 85, 200), string.Empty, mainGS.customStyles[11 + bankTab])) {
					if (bankTab == 0) bankTab = 1;
					else bankTab = 0;
					subWindowV2 = Vector2.zero;
				}
			}
		} else {
			if (tab == 0 && (Unibiller.Errors.Length > 0 || !Unibiller.Initialised))
				GUI.Label(new Rect(GameController.screenWidth/2-380, GameController.screenHeight/2-135, 400, 400), "Shop service not ready. Please check again later to purchase Coins and Gems.", mainGS.label);
			
			if (tab >= 1) {
				// A set value of -1 means the entry belongs to no gear set; otherwise every piece
				// of its set is listed.
				if (CCItem().set > -1) {
					GUI.Box(new Rect(GameController.screenWidth/2-x+253, GameController.screenHeight/2-130, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), string.Empty, mainGS.customStyles[13]);
					int set = CCItem().set;
					GUI.Label(new Rect(GameController.screenWidth/2+261, GameController.screenHeight/2-120, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), LanguageManager.Instance.GetTextValue("Customization.SetBonus"));
					// i is the slot being checked: 0 hat, 1 arm, 2 leg, 3 skin, 4 sword.
					int i = 0;
					
					foreach (GearPiece set_piece in GearSetManager.Instance.ModelSets[CCItem().model][set].SetItems) {
						if (set_piece != null) {
							// A piece is highlighted only when it is currently worn in the slot
							// matching its position in the set.
							if ((set_piece.ItemID == CustomizeController.main.currentHat && i == 0) ||
							    (set_piece.ItemID == CustomizeController.main.currentArm && i == 1) ||
							    (set_piece.ItemID == CustomizeController.main.currentLeg && i == 2) ||
							    (set_piece.ItemID == CustomizeController.main.currentSkin && i == 3) ||
							    (set_piece.ItemID == CustomizeController.main.currentSword && i == 4)) {
								// The piece that is worn is drawn bold in orange.
								GUIStyle tempStyle = new GUIStyle();
								tempStyle.fontStyle = FontStyle.Bold;
								tempStyle.normal.textColor = new Color(240.0f/255.0f, 90.0f/255.0f, 36.0f/255.0f);
								GUI.Label(new Rect(GameController.screenWidth/2+261, GameController.screenHeight/2-120+(i+1)*30, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), LanguageManager.Instance.GetTextValue(set_piece.ItemName), tempStyle);
							}
							else {
								GUIStyle tempStyle = new GUIStyle();
								tempStyle.normal.textColor = Color.black;
								GUI.Label(new Rect(GameController.screenWidth/2+261, GameController.screenHeight/2-120+(i+1)*30, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), LanguageManager.Instance.GetTextValue(set_piece.ItemName));
							}
						}
						// i advances for null pieces too, so each name stays on its own slot's
						// row.
						i++;
					}
				}
				
				// Prev and next move item, then preview it without saving the pick. Both buttons
				// are ignored while the purchase dialog is open.
				if (GUI.Button(new Rect(GameController.screenWidth/2-35, GameController.screenHeight/2+103, buttonGS.customStyles[1].fixedWidth, buttonGS.customStyles[1].fixedHeight), string.Empty, buttonGS.customStyles[1]) && !window) {
					CCPrev();
					CCPreview();
					AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
				}
				
				if (GUI.Button(new Rect(GameController.screenWidth/2+275, GameController.screenHeight/2+103, buttonGS.customStyles[2].fixedWidth, buttonGS.customStyles[2].fixedHeight), string.Empty, buttonGS.customStyles[2]) && !window) {
					CCNext();
					CCPreview();
					AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
				}
				
				GUI.Label(new Rect(GameController.screenWidth/2-380, GameController.screenHeight/2-135, 640, 50), LanguageManager.Instance.GetTextValue(CCItem().name), mainGS.label);
				
				// The leading spaces leave room for the coin or gem icon, which is drawn over the
				// label's left edge.
				if (!CCItem().unlocked) {
					GUI.Label(new Rect(GameController.screenWidth/2-370, GameController.screenHeight/2-95, 340, 50), "   " + CCItem().price, mainGS.label);
					if (CCItem().UsesGems) {
						GUI.DrawTexture(new Rect(GameController.screenWidth/2-375, GameController.screenHeight/2-95, 40, 40), gemTex);
						
					} else {
						GUI.DrawTexture(new Rect(GameController.screenWidth/2-375, GameController.screenHeight/2-95, 40, 40), coinTex);
						
					}
				} else {
					GUI.Label(new Rect(GameController.screenWidth/2-380, GameController.screenHeight/2-95, 340, 50), LanguageManager.Instance.GetTextValue("Word.Unlocked"), mainGS.label);
				}
				
				if (CCItem().details.Length > 0) {
					GUI.Label(new Rect(GameController.screenWidth/2-380, GameController.screenHeight/2-55, 340, 200), LanguageManager.Instance.GetTextValue(CCItem().details), mainGS.label);
				}
				
				// The icon shows whether the set bonus is active. The text key is built from the
				// model and the set; for example, model 1 and set 2 give "Bonus.Power12".
				if (CCItem().set >= 0) {
					GUI.Box(new Rect(GameController.screenWidth/2-25, GameController.screenHeight/2+80, 420, 70), string.Empty, mainGS.customStyles[13]);
					
					if (GameController.main.setBonusActive) {
						GUI.Box(new Rect(GameController.screenWidth/2-21, GameController.screenHeight/2+90, 51, 51), string.Empty, mainGS.customStyles[14]);
					} else {
						GUI.Box(new Rect(GameController.screenWidth/2-21, GameController.screenHeight/2+90, 51, 51), string.Empty, mainGS.customStyles[15]);
					}
					
					GUI.Label(new Rect(GameController.screenWidth/2+32, GameController.screenHeight/2+86, 365, 80), LanguageManager.Instance.GetTextValue("Bonus.Power"+GameController.main.modelPicked+CCItem().set), mainGS.customStyles[16]);
				}
				
				// Buying first compares the balance of the item's currency with its price. If
				// there is enough, the confirmation dialog opens; otherwise the dialog offering
				// more currency opens.
				if (!CCItem().unlocked) {
					if (!window && GUI.Button(new Rect(GameController.screenWidth/2-350, GameController.screenHeight/2+60, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Word.StorePurchase"), buttonGS.customStyles[22])) {
						if (!CCItem().UsesGems) {
							if (GameController.main.totalDreams >= CCItem().price) {
								AudioController.Play2dAudio(AudioController.main.menuBuy[0], 0.2f);
								ShowWindow();
							} else {
								AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f);
								ShowMoreWindow();
							}
						} else {
							if (GameController.main.totalGems >= CCItem().price) {
								AudioController.Play2dAudio(AudioController.main.menuBuy[0], 0.2f);
								ShowWindow();
							} else {
								AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f);
								ShowMoreWindow();
							}
						}
					}
				} else {
					// Select is greyed out when this entry is already the saved pick; GUI.enabled
					// is set back so the following controls stay clickable.
					if (GCPicked())
						GUI.enabled = false;
					
					if (GUI.Button(new Rect(GameController.screenWidth/2-350, GameController.screenHeight/2+60, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), "Select", buttonGS.customStyles[22]))
						GCPicked(item);
					
					if (GCPicked())
						GUI.enabled = true;
				}
			}
		}
		
		// The confirm branch takes the price from the item's currency and relies on the balance
		// check made when the dialog was opened. It records the transaction with DeltaDNA, unlocks
		// the item and equips it at once.
		if (window) {
			GUI.Box(new Rect(GameController.screenWidth/2-windowGS.customStyles[0].fixedWidth/2, GameController.screenHeight/2-windowGS.customStyles[0].fixedHeight/2, windowGS.customStyles[0].fixedWidth, windowGS.customStyles[0].fixedHeight), string.Empty, windowGS.customStyles[0]);
			GUI.Label(new Rect(GameController.screenWidth/2-145, GameController.screenHeight/2-110, 290, 400), (LanguageManager.Instance.GetTextValue("Word.Purchase")+" "+LanguageManager.Instance.GetTextValue(CCItem().name)+"?"), windowGS.label);
			
			if (GUI.Button(new Rect(GameController.screenWidth/2-145, GameController.screenHeight/2+30, windowGS.customStyles[2].fixedWidth, windowGS.customStyles[2].fixedHeight), string.Empty, windowGS.customStyles[2])) {
				HideWindow();
				AudioController.Play2dAudio(AudioController.main.menuBuy[0], 0.2f);
				if (CCItem().UsesGems) {
					GameController.main.totalGems -= CCItem().price;
				} else {
					GameController.main.totalDreams -= CCItem().price;
					dreamsSpent += CCItem().price;
				}
				
				DeltaDNA.DDNA.Instance.RecordEvent("transaction", new DeltaDNA.EventBuilder().AddParam("productsSpent", new DeltaDNA.ProductBuilder().AddVirtualCurrency(CCItem().UsesGems ? "Gems" : "Coins", CCItem().UsesGems ? "Premium Currency" : "Basic Currency", CCItem().price)).AddParam("productsReceived", new DeltaDNA.ProductBuilder().AddItem(CCItem().name, "Item", 1)));
				
				AchievementController.main.AddCumulativeStyle();
				CCItem().unlocked = true;
				purchasedItems.Add(CCItem().name);
				
				GCPicked(item);
			}
			
			// Escape is tested first; when it is released, short-circuiting skips drawing the
			// cancel button for that frame.
			if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth/2+5, GameController.screenHeight/2+30, windowGS.customStyles[3].fixedWidth, windowGS.customStyles[3].fixedHeight), string.Empty, windowGS.customStyles[3])) {
				HideWindow();
				canceledItems.Add(CCItem().name);
				AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f);
			}
		}
		
		// Confirming sends the user to the bank tab on the page for the missing currency: page 1
		// for gems, page 0 for coins.
		if (MoreWindow) {
			GUI.Box(new Rect(GameController.screenWidth/2-windowGS.customStyles[0].fixedWidth/2, GameController.screenHeight/2-windowGS.customStyles[0].fixedHeight/2, windowGS.customStyles[0].fixedWidth, windowGS.customStyles[0].fixedHeight), string.Empty, windowGS.customStyles[0]);
			if (CCItem().UsesGems)
				GUI.Label(new Rect(GameController.screenWidth/2-145, GameController.screenHeight/2-110, 290, 400), LanguageManager.Instance.GetTextValue("Word.BuyMoreGems"), windowGS.label);
			else
				GUI.Label(new Rect(GameController.screenWidth/2-145, GameController.screenHeight/2-110, 290, 400), LanguageManager.Instance.GetTextValue("Word.BuyMoreCoins"), windowGS.label);
			
			if (GUI.Button(new Rect(GameController.screenWidth/2-145, GameController.screenHeight/2+30, windowGS.customStyles[2].fixedWidth, windowGS.customStyles[2].fixedHeight), string.Empty, windowGS.customStyles[2])) {
				HideMoreWindow();
				AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f);
				if (CCItem().UsesGems) {
					tab = 0;
					item = 0;
					bankTab = 1;
				} else {
					tab = 0;
					item = 0;
					bankTab = 0;
				}
			}
			
			if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth/2+5, GameController.screenHeight/2+30, windowGS.customStyles[3].fixedWidth, windowGS.customStyles[3].fixedHeight), string.Empty, windowGS.customStyles[3])) {
				HideMoreWindow();
				AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f);
			}
		}

		// The free-coins button appears only while the ad placement has content. Pressing it
		// returns a new FreeDreamsGUIWindow instead of null.
		if (AdAnalyticsController.coinsPlacement != null && AdAnalyticsController.coinsPlacement.IsContentAvailable()) {
			// m03/m00 converts the matrix's pixel shift into virtual units, so the button sits at
			// the real screen's right edge.
			if (GUI.Button(new Rect(GameController.screenWidth-buttonGS.customStyles[5].fixedWidth+GUI.matrix.m03/GUI.matrix.m00, GameController.screenHeight-buttonGS.customStyles[5].fixedHeight+offset, buttonGS.customStyles[5].fixedWidth, buttonGS.customStyles[5].fixedHeight), string.Empty, buttonGS.customStyles[5])) {
				return new FreeDreamsGUIWindow (offset);
			}
		}
		
		// The coin and gem counters are shifted left by the same amount so they sit at the real
		// screen's left edge; offset moves them vertically.
		GUI.Box(new Rect(-20 - GUI.matrix.m03/GUI.matrix.m00, -1+offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), GameController.main.totalDreams.ToString(), buttonGS.customStyles[12]);

		GUI.Label(new Rect(365 - GUI.matrix.m03/GUI.matrix.m00, -1+offset, buttonGS.customStyles[18].fixedWidth, buttonGS.customStyles[18].fixedHeight), "" + GameController.main.totalGems, buttonGS.customStyles[18]);
		
		// The tutorial overlay has two pages, keyed Tutorial.Shop0 followed by the page number. OK
		// on page 1 marks the tutorial as shown, which also brings back the Back button in OnBack.
		if (!GameController.main.ShopTutorialShown) {
			GUI.enabled = true;
			GUIStyle bStyle = new GUIStyle();
			bStyle.fontSize = 24;
			bStyle.wordWrap = true;
			bStyle.normal.textColor = new Color(240.0f/255.0f, 90.0f/255.0f, 36.0f/255.0f);
			
			GUI.Box(new Rect(GameController.screenWidth/2-250, GameController.screenHeight/2-150, 500, 300), string.Empty, mainGS.customStyles[13]);
			GUI.Label(new Rect(GameController.screenWidth/2-125, GameController.screenHeight/2-95, 300, 450), LanguageManager.Instance.GetTextValue("Tutorial.Shop0"+tutorialPage), bStyle);
			if (GUI.Button(new Rect(GameController.screenWidth/2-65, GameController.screenHeight/2+100, buttonGS.customStyles[23].fixedWidth, buttonGS.customStyles[23].fixedHeight), "OK", buttonGS.customStyles[23])) {
				if (tutorialPage == 1) {
					GameController.main.ShownTutorials += "Shop";
					GameController.main.ShopTutorialShown = true;
				} else {
					tutorialPage++;
				}
			}
		}
		
		// null keeps this window active.
		return null;
	}
	
	#region Shopping stuff
#region Item shopping stuff
/// <summary>
/// Counts the entries shown for the current tab. On tabs 1 to 4 an entry counts when its model is
/// -1 (any model) or the picked model; all skins of the picked model and all models count.
/// </summary>
int CCLength() {
		int result = 0;
		switch (tab) {
		case 0: return 0;
		
		case 1:
			for (int i=0; i<CustomizeController.main.hats.Count; i++) {
				if (CustomizeController.main.hats[i].model == -1 || CustomizeController.main.hats[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
		
		case 2:
			for (int i=0; i<CustomizeController.main.armings.Count; i++) {
				if (CustomizeController.main.armings[i].model == -1 || CustomizeController.main.armings[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
		
		case 3:
			for (int i=0; i<CustomizeController.main.leggings.Count; i++) {
				if (CustomizeController.main.leggings[i].model == -1 || CustomizeController.main.leggings[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;

		case 4:
			for (int i=0; i<CustomizeController.main.swords.Count; i++) {
				if (CustomizeController.main.swords[i].model == -1 || CustomizeController.main.swords[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
		
		case 5: return CustomizeController.main.skins[GameController.main.modelPicked].skins.Count;
		
		case 6: return CustomizeController.main.models.Count;
		
		default: return 0;
		}
	}

	/// <summary>
	/// Moves item to the next entry the picked model can use, wrapping past the end. On tabs 1 to 4
	/// the while loop needs at least one matching entry, or it never ends. For example, with models
	/// [-1, 2, 0, -1], picked model 0 and item 3, the index wraps to 0, which matches.
	/// </summary>
	void CCNext() {
		bool done = false;
		switch (tab) {
		case 0: break;
			
		case 1:
			item++;
			while (!done) {
				if (item > CustomizeController.main.hats.Count-1)
					item = 0;
				
				if (CustomizeController.main.hats[item].model == -1 || CustomizeController.main.hats[item].model == GameController.main.modelPicked) {
					done = true;
				} else
					item++;
			}
			break;
			
		case 2:
			item++;
			while (!done) {
				if (item > CustomizeController.main.armings.Count-1)
					item = 0;
				
				if (CustomizeController.main.armings[item].model == -1 || CustomizeController.main.armings[item].model == GameController.main.modelPicked) {
					done = true;
				} else
				item++;
			}
			break;
			
		case 3:
			item++;
			while (!done) {
				if (item > CustomizeController.main.leggings.Count-1)
					item = 0;
				
				if (CustomizeController.main.leggings[item].model == -1 || CustomizeController.main.leggings[item].model == GameController.main.modelPicked) {
					done = true;
				} else
				item++;
			}
			break;
			
		case 4:
			item++;
			while (!done) {
				if (item > CustomizeController.main.swords.Count-1)
					item = 0;
				
				if (CustomizeController.main.swords[item].model == -1 || CustomizeController.main.swords[item].model == GameController.main.modelPicked) {
					done = true;
				} else
				item++;
			}
			break;
			
		case 5:
			item++;
			if (item > CCLength()-1)
				item = 0;
			break;
			
		case 6:
			item++;
			if (item > CCLength()-1)
				item = 0;
			break;
		}
	}
	
	/// <summary>
	/// Mirror of CCNext: steps backward, wrapping to the last index, and has the same need for at
	/// least one matching entry on tabs 1 to 4.
	/// </summary>
	void CCPrev() {
		bool done = false;
		switch (tab) {
		case 0: break;
			
		case 1:
			item--;
			while (!done) {
				if (item < 0)
					item = CustomizeController.main.hats.Count-1;
				
				if (CustomizeController.main.hats[item].model == -1 || CustomizeController.main.hats[item].model == GameController.main.modelPicked) {
					done = true;
				} else
					item--;
			}
			break;
			
		case 2:
			item--;
			while (!done) {
				if (item < 0)
					item = CustomizeController.main.armings.Count-1;
				
				if (CustomizeController.main.armings[item].model == -1 || CustomizeController.main.armings[item].model == GameController.main.modelPicked) {
					done = true;
				} else
					item--;
			}
			break;
			
		case 3:
			item--;
			while (!done) {
				if (item < 0)
					item = CustomizeController.main.leggings.Count-1;
				
				if (CustomizeController.main.leggings[item].model == -1 || CustomizeController.main.leggings[item].model == GameController.main.modelPicked ) {
					done = true;
				} else
					item--;
			}
			break;
			
		case 4:
			item--;
			while (!done) {
				if (item < 0)
					item = CustomizeController.main.swords.Count-1;
				
				if (CustomizeController.main.swords[item].model == -1 || CustomizeController.main.swords[item].model == GameController.main.modelPicked) {
					done = true;
				} else
					item--;
			}
			break;
			
		case 5:
			item--;
			if (item < 0)
				item = CCLength()-1;
			break;
			
		case 6:
			item--;
			if (item < 0)
				item = CCLength()-1;
			break;
		}
	}
	
	/// <summary>
	/// Gives item's position among the entries available to the picked model, by counting matching
	/// entries before it. For example, with models [-1, 2, 0, -1], picked model 0 and item 3,
	/// entries 0 and 2 match, so the result is 2.
	/// </summary>
	int CCStacked() {
		int result = 0;
		switch (tab) {
		case 1:
			for (int i=0; i<item; i++) {
				if (CustomizeController.main.hats[i].model == -1 || CustomizeController.main.hats[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
			
		case 2:
			for (int i=0; i<item; i++) {
				if (CustomizeController.main.armings[i].model == -1 || CustomizeController.main.armings[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
			
		case 3:
			for (int i=0; i<item; i++) {
				if (CustomizeController.main.leggings[i].model == -1 || CustomizeController.main.leggings[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
			
		case 4:
			for (int i=0; i<item; i++) {
				if (CustomizeController.main.swords[i].model == -1 || CustomizeController.main.swords[i].model == GameController.main.modelPicked) {
					result++;
				}
			}
			return result;
			
		case 5:
			return item;
		
		case 6:
			return item;
			
		default: return 0;
		}
	}
	
	/// <summary>
	/// Reports whether the current entry is the saved pick. Gear compares IDs, while the model tab
	/// compares the index with curentModel.
	/// </summary>
	bool GCPicked() {
		switch (tab) {
		case 1: return GameController.main.hatPicked == CustomizeController.main.hats[item].ID;
		case 2: return GameController.main.armingPicked == CustomizeController.main.armings[item].ID;
		case 3: return GameController.main.leggingPicked == CustomizeController.main.leggings[item].ID;
		case 4: return GameController.main.swordPicked == CustomizeController.main.swords[item].ID;
		case 5: return GameController.main.skinPicked == CustomizeController.main.skins[GameController.main.modelPicked].skins[item].ID;
		case 6: return curentModel == item;
		default: return false;
		}
	}
	
	/// <summary>
	/// Saves the entry at index pick. Gear IDs go both into the pick field and into the picked
	/// model's modelItemSelection row, whose slots are 0 hat, 1 arm, 2 leg, 3 sword, 4 skin. The
	/// model tab changes modelPicked. Afterwards, a true result from UpdateGearBonus shows the
	/// bonus notice.
	/// </summary>
	void GCPicked(int pick) {
		switch (tab) {
		case 1:
			GameController.main.hatPicked = CustomizeController.main.hats[pick].ID;
			GameController.main.modelItemSelection[GameController.main.modelPicked][0] = GameController.main.hatPicked;
			break;
			
		case 2:
			GameController.main.armingPicked = CustomizeController.main.armings[pick].ID;
			GameController.main.modelItemSelection[GameController.main.modelPicked][1] = GameController.main.armingPicked;
			break;
			
		case 3:
			GameController.main.leggingPicked = CustomizeController.main.leggings[pick].ID;
			GameController.main.modelItemSelection[GameController.main.modelPicked][2] = GameController.main.leggingPicked;
			break;
			
		case 4:
			GameController.main.swordPicked = CustomizeController.main.swords[pick].ID;
			GameController.main.modelItemSelection[GameController.main.modelPicked][3] = GameController.main.swordPicked;
			break;
			
		case 5:
			GameController.main.skinPicked = CustomizeController.main.skins[GameController.main.modelPicked].skins[pick].ID;
			GameController.main.modelItemSelection[GameController.main.modelPicked][4] = GameController.main.skinPicked;
			break;
		
		case 6: 
			GameController.main.modelPicked = pick;
			curentModel = pick;
			break;
		}
		
		if (GameController.main.UpdateGearBonus()) MenuGUI.main.ShowBonusActive();
	}
	
	/// <summary>
	/// Shows the current entry on the preview without saving it. On the model tab it switches the
	/// displayed model, then reapplies the gear saved for GameController.main.modelPicked.
	/// </summary>
	void CCPreview() {
		switch (tab) {
		case 1:
			CustomizeController.main.PreviewHat(CustomizeController.main.hats[item].ID);
			break;
			
		case 2:
			CustomizeController.main.PreviewArming(CustomizeController.main.armings[item].ID);
			break;

		case 3:
			CustomizeController.main.PreviewLegging(CustomizeController.main.leggings[item].ID);
			break;

		case 4:
			CustomizeController.main.PreviewSword(CustomizeController.main.swords[item].ID);
			break;
			
		case 5:
			CustomizeController.main.PreviewSkin(CustomizeController.main.skins[GameController.main.modelPicked].skins[item].ID);
			break;
			
		case 6:
			cs.PreviewPlayerModel(item);
			CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
			CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
			CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
			CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
			CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);
			break;
			
		}
	}
	
	/// <summary>
	/// Returns the current entry, or null on tab 0. DoGUI calls it in the gear-tab branch and in
	/// the two dialogs, which open only from that branch.
	/// </summary>
	CustomizeController.CustomizeObject CCItem() {
		switch (tab) {
		case 1: return CustomizeController.main.hats[item];
		case 2:	return CustomizeController.main.armings[item];
		case 3:	return CustomizeController.main.leggings[item];
		case 4:	return CustomizeController.main.swords[item];
		case 5:	return CustomizeController.main.skins[GameController.main.modelPicked].skins[item];
		case 6:	return CustomizeController.main.models[item];
		default: return null;
		}
	}
#endregion
	
	/// <summary>
	/// Moves Unibiller's virtual balances into the game totals, then debits the same amounts so the
	/// next purchase does not count them again. For example, a balance of 500 coins adds 500 to
	/// totalDreams and is debited back to 0. The (int) cast on the price drops any fraction.
	/// </summary>
	public void OnPurchaseComplete(PurchasableItem pi) {
		AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f);
		
		DeltaDNA.EventBuilder receipt = new DeltaDNA.EventBuilder().AddParam("productsSpent", new DeltaDNA.ProductBuilder().AddRealCurrency(pi.isoCurrencySymbol, (int)pi.priceInLocalCurrency)).AddParam("productsReceived", new DeltaDNA.ProductBuilder().AddVirtualCurrency("Coins", "Basic", (int)Unibiller.GetCurrencyBalance("Coins")).AddVirtualCurrency("Gems", "Premium", (int)Unibiller.GetCurrencyBalance("Gems")));
		
		DeltaDNA.DDNA.Instance.RecordEvent("transaction", receipt);
		
		GameController.main.totalDreams += (int)Unibiller.GetCurrencyBalance("Coins");
		GameController.main.totalGems += (int)Unibiller.GetCurrencyBalance("Gems");
		dreamsPurchased += (int)Unibiller.GetCurrencyBalance("Coins");
		Unibiller.DebitBalance("Coins", Unibiller.GetCurrencyBalance("Coins"));
		Unibiller.DebitBalance("Gems", Unibiller.GetCurrencyBalance("Gems"));
		
		GameController.main.SaveGame();
	}
	
	/// <summary>
	/// A failed purchase only plays the back sound.
	/// </summary>
	private void OnPurchaseFailed(Unibill.PurchaseFailedEvent pi) {
		AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f);
	}
	
	/// <summary>
	/// Records the name of a product whose purchase was cancelled.
	/// </summary>
	private void OnPurchaseCancel(PurchasableItem pi) {
		canceledItems.Add(pi.name);
	}
	#endregion
	
	/// <summary>
	/// Draws the Back button and returns true when it is pressed, but only after the tutorial has
	/// been seen and while the purchase dialog is closed.
	/// </summary>
	public override bool OnBack(int x = 0, int y = 0)
	{
		if (GameController.main.ShopTutorialShown && GUI.Button(new Rect(GameController.screenWidth/2-350, GameController.screenHeight/2+155, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Button.Back"), buttonGS.customStyles[22]) && !window) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Restores the saved gear so no preview remains, destroys the preview scene, removes the event
	/// handlers added in the constructor, and saves.
	/// </summary>
	public override void OnPop() {
		cs.UpdateFullModel(curentModel);
		CustomizeController.main.ChangeHat(GameController.main.modelItemSelection[GameController.main.modelPicked][0]);
		CustomizeController.main.ChangeArming(GameController.main.modelItemSelection[GameController.main.modelPicked][1]);
		CustomizeController.main.ChangeLegging(GameController.main.modelItemSelection[GameController.main.modelPicked][2]);
		CustomizeController.main.ChangeSword(GameController.main.modelItemSelection[GameController.main.modelPicked][3]);
		CustomizeController.main.ChangeSkin(GameController.main.modelItemSelection[GameController.main.modelPicked][4]);
		MonoBehaviour.Destroy(cs.gameObject);
		Unibiller.onPurchaseComplete -= OnPurchaseComplete;
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
		GameController.main.SaveGame();
	}
	
	/// <summary>
	/// canPop is cleared while a dialog is open and set again when it closes.
	/// </summary>
	private void ShowWindow() {
		window = true;
		canPop = false;
	}
	
	private void HideWindow() {
		window = false;
		canPop = true;
	}
	
	private void ShowMoreWindow() {
		MoreWindow = true;
		canPop = false;
	}
	
	private void HideMoreWindow() {
		MoreWindow = false;
		canPop = true;
	}
	
	/// <summary>
	/// Logs every Unibiller error and returns false if any of them is one of the three item-level
	/// errors listed.
	/// </summary>
	private bool UnibillerCheck() {
		bool check = true;
		foreach (UnibillError err in Unibiller.Errors) {
			Debug.Log(err.ToString());
			if (err == UnibillError.SKU_IS_UNAVAILABLE || err == UnibillError.DELETE_FAIL_ITEM_UNAVAILABLE || err == UnibillError.PURCHASE_FAILED_ITEM_ALREADY_OWNED)
				check = false;
		}
		return check;
	}
}
