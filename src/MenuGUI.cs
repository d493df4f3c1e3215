/*
 * Runs one scene's menus as a stack of BaseGUI windows, where only the top window updates and
 * draws, plus a queue of popups that slide up one at a time. Start pushes the first windows for
 * the scene type. On the main menu it also fetches the current day to reset daily spin and streak
 * state. Each OnGUI builds a uniform-scale matrix for the virtual screen size, draws the top
 * window and the front popup, and handles the back button. Only after that does it push any window
 * that DoGUI returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class MenuGUI : MonoBehaviour {

	public enum Menus {Main, InGame}
	public static MenuGUI main;

	int mainMenuOffset;
	public Menus menu;

	/// <summary>
	/// A slide-in notice: offset rises from 0 toward maxOffset at speed pixels per second, and the
	/// notice stays for duration seconds from startTime.
	/// </summary>
	public class PopupGUI {
    	public string text;
    	public GUIStyle bgStyle;
		public Texture2D[] icons;
		public PopupPosition position;
    	public float speed = 30;
    	public float width = 600;
		public float startTime;
    	public float duration = 4;
    	public float offset;
    	public float maxOffset = 120;
    	
		public PopupGUI(string text, Texture2D [] icons, GUIStyle bgStyle, PopupPosition position = PopupPosition.BOTTOM_RIGHT, float popupSpeed = 30) {
    		this.text = text;
			this.bgStyle = bgStyle;
			this.icons = icons;
    		this.position = position;
    		speed = popupSpeed;
    		startTime = Time.time;
    	}
    }
	/// <summary>
	/// Peek is called without a count check, so the stack must never be left empty. Pops happen
	/// only above one window, except on the in-game back path, which pushes a replacement at once.
	/// </summary>
	public Stack<BaseGUI> gui = new Stack<BaseGUI>();
	Queue<PopupGUI> popups = new Queue<PopupGUI>();

	public int x, y;

	/// <summary>
	/// The time service GetDay asks for the current day.
	/// </summary>
	public string timeServerUrl = "http://nist.time.gov/actualtime.cgi?lzbc=siqm9b";
	
	public Matrix4x4 guiM = new Matrix4x4();

	private GUISkin achieveGS;

	void Start () {
		main = this;
		achieveGS = Resources.Load("Achievements") as GUISkin;
		switch (menu) {
			case Menus.Main:
				gui.Push (new StartGUIWindow (mainMenuOffset));
				StartCoroutine (GetDay ());
				break;
			case Menus.InGame:
				GameController.main.runsTotal++;
				gui.Push (new InGameGUIWindow ());
				if (!GameController.main.tutorialShown) {
					GameController.main.tutorialShown = true;
					gui.Push (new InGameTutorialWindow ());
				}
				break;
		}

		// Fits the virtual size uniformly: the smaller ratio becomes the scale and the spare space
		// centers the other axis. With a 960×640 virtual size on a 1920×1080 screen, the scale is
		// 1.6875 and x shifts by (1920 - 1620) / 2 = 150.
		float scaleX = 1f * Screen.width / GameController.screenWidth;
		float scaleY = 1f * Screen.height / GameController.screenHeight;
		guiM = new Matrix4x4 ();
		if (scaleX < scaleY) {
			guiM.m13 = (Screen.height - GameController.screenHeight * scaleX) / 2f;
			guiM.m00 = scaleX;
			guiM.m11 = scaleX;
		} else {
			guiM.m03 = (Screen.width - GameController.screenWidth * scaleY) / 2f;
			guiM.m00 = scaleY;
			guiM.m11 = scaleY;
		}
		guiM.m22 = 1f;
		guiM.m33 = 1f;		
	}


	void Update () {

		gui.Peek ().DoUpdate ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (gui.Count > 1) {
				if (gui.Peek ().canPop) {
					// Escape pops only windows that allow it; at the root it quits the main menu,
					// or in game with a living player it pauses.
					gui.Pop ().OnPop ();
					AudioController.Play2dAudio (AudioController.main.menuBack[0], 0.2f);
				}
			} else if (menu == Menus.Main) {
				AudioController.Play2dAudio (AudioController.main.menuExit[0], 0.2f);
				Application.Quit ();
			} else if (menu == Menus.InGame && !GameController.main.playerControl.isDead) {
				AudioController.Play2dAudio (AudioController.main.menuForward[0], 0.2f);
				gui.Push (new PauseGUIWindow ());
			}
		}
	}


	void OnGUI () {
		float scaleX = 1f * Screen.width / GameController.screenWidth;
		float scaleY = 1f * Screen.height / GameController.screenHeight;
		if (scaleX < scaleY) {
			guiM.m13 = (Screen.height - GameController.screenHeight * scaleX) / 2f;
			guiM.m03 = 0;
			guiM.m00 = scaleX;
			guiM.m11 = scaleX;
		} else {
			guiM.m03 = (Screen.width - GameController.screenWidth * scaleY) / 2f;
			guiM.m13 = 0;
			guiM.m00 = scaleY;
			guiM.m11 = scaleY;
		}
		guiM.m22 = 1f;
		guiM.m33 = 1f;
		// Published before the main-menu shift, so other code sees the unshifted matrix.
		GameController.screenMatrix = guiM;
		switch (menu) {
		case Menus.Main:
			guiM.m13 -= 1f * mainMenuOffset * Mathf.Min (scaleX, scaleY);
			break;
		}		
		GUI.matrix = guiM;

		// A window returned here is pushed only after popups and back handling, so it is first
		// drawn on the next frame.
		BaseGUI newWindow = gui.Peek().DoGUI(x, y);
		if (popups.Count > 0) {
			if (popups.Peek ().offset < popups.Peek ().maxOffset) {
				popups.Peek ().offset += Time.deltaTime * popups.Peek ().speed;
			}
			// Setting y to height - offset raises the 120-tall box from the bottom edge; it is
			// fully shown once offset reaches 120.
			Rect rect = new Rect (0, GameController.screenHeight - popups.Peek ().offset, popups.Peek ().width, 120);
			switch (popups.Peek ().position) {
				case PopupPosition.BOTTOM_LEFT:
					rect.x = 0;
					break;
				case PopupPosition.BOTTOM_CENTER:
					rect.x = GameController.screenWidth / 2f - popups.Peek ().width / 2f;
					break;
				case PopupPosition.BOTTOM_RIGHT:
					rect.x = GameController.screenWidth - popups.Peek ().width;
					break;
			}

			if (menu == Menus.Main)
				rect.y += mainMenuOffset;
			
			GUI.BeginGroup (rect);
			GUI.Box (new Rect (0, 0, popups.Peek ().width, 120), string.Empty, popups.Peek ().bgStyle);
			GUI.Label (new Rect (130, 30, popups.Peek ().width - 140, 120), popups.Peek ().text, achieveGS.label);
			// All icons share one rect, so later ones draw over earlier ones, such as the
			// checkmark over a mission icon.
			foreach (Texture2D tex in popups.Peek().icons) {
				if (tex != null)
					GUI.DrawTexture (new Rect (10, 10, 100, 100), tex);
			}
			
			if (Time.time > popups.Peek ().startTime + popups.Peek ().duration) {
				popups.Dequeue ();
				if (popups.Count > 0) {
					// The next popup's timer restarts here so it gets its full duration on screen.
					popups.Peek ().startTime = Time.time;
				}
			}
			GUI.EndGroup ();
		}

		if (gui.Peek ().OnBack (x, y)) {
			if (gui.Count > 1) {
				gui.Pop ().OnPop ();
				AudioController.Play2dAudio (AudioController.main.menuBack[0], 0.2f);
			} else if (menu == Menus.InGame) {
				// At the in-game root, the back action replaces the window with ReviveGUIWindow;
				// at the main-menu root it does nothing.
				gui.Pop ().OnPop ();
				gui.Push (new ReviveGUIWindow ());
			}
		}

		if (newWindow != null) {
			gui.Push (newWindow);
			AudioController.Play2dAudio (AudioController.main.menuForward[0], 0.2f);
		}

		GUI.matrix = Matrix4x4.identity;

		gui.Peek().DoTestGUI(x, y);
	}
	
	void OnApplicationQuit () {
	}

	
	public void ShowAchievement (string text, int AchievementInt) {

		ShowPopup (text, new Texture2D[]{achieveGS.customStyles[5 + AchievementInt].normal.background}, achieveGS.customStyles [35], PopupPosition.BOTTOM_RIGHT, 30);

	}

	public void ShowMissionComplete (string text, Texture2D icon) {

		ShowPopup (text, new Texture2D[]{icon, Resources.Load<Texture2D>("checkmark")}, achieveGS.customStyles [1], PopupPosition.BOTTOM_CENTER, 40);
		
	}
	
	public void ShowBonusActive() {
		ShowPopup("Set Bonus Now Active", new Texture2D[]{Resources.Load<Texture2D>("costume_bonus_cube")}, achieveGS.customStyles [36], PopupPosition.BOTTOM_CENTER, 40);
	}

	public void ShowFullScreenPopup () {
		
	}
	
	public void ShowPopup (string text, Texture2D[] icons, GUIStyle style, PopupPosition position, float speed = 30) {
		popups.Enqueue (new PopupGUI (text, icons, style, position, speed));
	}
	
	IEnumerator GetDay () {
		WWW www = new WWW (timeServerUrl); //refere to http://tf.nist.gov/tf-cgi/servers.cgi for more info
		yield return www;
		Debug.Log (www.text);
		XmlDocument myDoc = new XmlDocument ();
		myDoc.XmlResolver = null;
		// -99 marks "no day"; a failed request leaves it unchanged, and CheckDaily then changes
		// nothing.
		int doy = -99;
		DateTime dt = new DateTime (1970, 1, 1);
		if(www.error == null && www.isDone) {
			myDoc.LoadXml (www.text);
			string timeSpanText = myDoc.FirstChild.Attributes [0].Value;
			Debug.Log (timeSpanText);
			dt = new DateTime (long.Parse (myDoc.FirstChild.Attributes [0].Value));
			DateTime epoch = new DateTime (1970, 1, 1, 0, 0, 0, 0);
			dt = dt.AddTicks (epoch.Ticks);
			
			dt = GetNistTime ();
			doy = dt.DayOfYear;
		}

		Debug.Log ("DAY: " + doy);
		CheckDaily (doy, dt);
	}
	
	public static DateTime GetNistTime () {
		return DateTime.Today;
    }
	
	void CheckDaily (int day, DateTime dt) {
		bool dailyAdShown = false;
		if (day != -99) {
			//checks for going past end of year should be the first things run on daily time retrieval
			if (GameController.main.lastDailyDay >= 365 && day < 365) {
				GameController.main.lastDailyDay = 0;
				if (MissionController.main.lastDayPlayed == MissionController.main.lastDayComplete) {
					MissionController.main.lastDayComplete = 0;
				}
				MissionController.main.lastDayPlayed = 0;
			}
			MissionController.main.setNewDailyDay (day, dt);
			
			
			// Spin and ad state reset once per new day. The streak grows only on the next day in
			// sequence (40 then 41); any other new day sets it to 0.
			if (day != GameController.main.lastDailyDay) {

				DailyGUIWindow.SpinAvailable = true;
				DailyGUIWindow.FirstSpin = true;
				PlayerPrefs.SetInt ("FirstSpin", 1);
				DailyGUIWindow.AdAvailable = true;
				PlayerPrefs.SetInt ("FreeSpinAvailable", 1);
				GameController.main.SpinnerSpins = 0;
				GameController.main.spinnerAdsWatched = 0;
				PlayerPrefs.SetInt ("spinnerAdsWatched", 0);

				if (GameController.main.lastDailyDay + 1 == day) {
					GameController.main.dailyConsecutives++;
				} else {
					GameController.main.dailyConsecutives = 0;
				}
				GameController.main.lastDailyDay = day;
			}
			
		}
		
		if (dailyAdShown)
			gui.Push (new DailyGUIWindow ());
	}
	
	/// <summary>
	/// Maps 0, 1 and 2 to tabs 3, 4 and 2; any other value pushes the window with its default tab.
	/// </summary>
	public void ShowTutorial(int i){
		TutorialGUIWindow tgw = new TutorialGUIWindow ();
		
		if (i == 0) {
			tgw.tab = 3;
		}
		
		if (i == 1) {
			tgw.tab = 4;
		}
		
		if (i == 2) {
			tgw.tab = 2;
		}
		
		gui.Push (tgw);
	}
	
	public void _ResetInGameGUI() {
		// Clearing skips OnPop for the removed windows and leaves only a fresh InGameGUIWindow.
		gui.Clear ();
		gui.Push (new InGameGUIWindow ());
	}
	
}
