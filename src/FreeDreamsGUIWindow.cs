/*
 * Runs the free-rewards screen, where the player can watch an ad and then see a congratulations
 * popup. DoGUI draws the background, the dream and gem counters and a watch-ad button; the button
 * calls AdAnalyticsController.ShowCoinsPlacement. When the static ad_Coins flag is true, the next
 * DoUpdate clears it and calls WatchAd, which opens the popup and saves the game. OnBack draws the
 * back button and, while the popup is open, the popup itself. The window flag drives the popup: it
 * greys out the other controls and blocks popping until the popup is closed.
 */
using UnityEngine;

public class FreeDreamsGUIWindow : BaseGUI
{
	GUISkin buttonGS;
	GUISkin windowGS;
	GUISkin dailyGS;
	public bool window;
	public bool videoClicked;
	/// <summary>
	/// Static, so it is shared by every instance; the first DoUpdate that sees it true consumes it.
	/// </summary>
	public static bool ad_Coins = false;

	/// <summary>
	/// Only shown in the popup, appended after the localized YouEarned text and ": ".
	/// </summary>
	int reward = 100;

	public FreeDreamsGUIWindow(int offset=0)
	{
		this.offset = offset;
		mainGS = Resources.Load("FreeDreams") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		windowGS = Resources.Load("Window") as GUISkin;
		dailyGS = Resources.Load("Daily") as GUISkin;
	}

	public override void DoUpdate()
	{
		if(ad_Coins == true)
		{
			// Cleared before WatchAd so the popup opens once per setting of the flag rather than
			// on every update.
			ad_Coins = false;
			WatchAd();
		}
	}
	
	public override BaseGUI DoGUI(int x=0, int y=0)
	{
		DoBackground(mainGS.customStyles[0],SmartLocalization.LanguageManager.Instance.GetTextValue("Name.FreeDreams"));
		
		if(window == true)
		{
			// Turning GUI.enabled off disables every control drawn after this point in DoGUI,
			// until it is reset further down.
			GUI.enabled = false;
		}
		
		if(videoClicked == true)
		{
			GUI.enabled = false;
		}

		GUI.Label(new Rect(GameController.screenWidth/2-295, GameController.screenHeight/2-115, 605, 225),SmartLocalization.LanguageManager.Instance.GetTextValue("FreeDreams.WatchAndEarn"),mainGS.label);

		GUI.Box(new Rect(-20 - (GUI.matrix.m03 / GUI.matrix.m00), 
		                 -1+offset, 
		                 buttonGS.customStyles[12].fixedWidth, 
		                 buttonGS.customStyles[12].fixedHeight), 
		        GameController.main.totalDreams.ToString(), 
		        buttonGS.customStyles[12]);
		
		GUI.Label(new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00,
		                   -1+offset, 
		                   buttonGS.customStyles[18].fixedWidth, 
		                   buttonGS.customStyles[18].fixedHeight),
		          ""+GameController.main.totalGems,
		          buttonGS.customStyles[18]);

		// The null test runs first, so IsContentAvailable is never called on a missing placement;
		// without content the button is drawn disabled.
		if(AdAnalyticsController.coinsPlacement == null 
		   || (AdAnalyticsController.coinsPlacement != null 
		       &&  !AdAnalyticsController.coinsPlacement.IsContentAvailable()))
		{
			GUI.enabled = false;
		}
		
		if(GUI.Button(new Rect(GameController.screenWidth/2-145-155, GameController.screenHeight/2+90, buttonGS.customStyles[25].fixedWidth, buttonGS.customStyles[25].fixedHeight),"WATCH AD",buttonGS.customStyles[25]))
		{
			AdAnalyticsController.ShowCoinsPlacement();
		}

		// Restores enabled state so later drawing, such as OnBack, starts enabled; OnBack then
		// disables again if needed.
		GUI.enabled = true;
		
		return null;
	}
	
	public override bool OnBack(int x=0, int y=0)
	{
		if(window == true)
		{
			GUI.enabled = false;
		}
		
		if(GUI.Button(new Rect(GameController.screenWidth/2+30, GameController.screenHeight/2+90, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight),SmartLocalization.LanguageManager.Instance.GetTextValue("Button.Back"),buttonGS.customStyles[22]))
		{
			return true;
		}

		// Re-enabled before the popup is drawn, so the popup's close button stays clickable while
		// the Back button above it is disabled.
		if(window == true)
		{
			GUI.enabled = true;
		}
		
		if(window == true)
		{
			GUI.Box(new Rect(GameController.screenWidth/2-windowGS.customStyles[0].fixedWidth/2, 
			                 GameController.screenHeight/2-windowGS.customStyles[0].fixedHeight/2, 
			                 windowGS.customStyles[0].fixedWidth, 
			                 windowGS.customStyles[0].fixedHeight), 
			        string.Empty, 
			        windowGS.customStyles[0]);
			
			GUI.Label(new Rect(GameController.screenWidth/2-145, 
			                   GameController.screenHeight/2-110, 
			                   290, 
			                   400),
			          SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Congratulations"),
			          windowGS.label);
			
			GUI.Label(new Rect(GameController.screenWidth/2-145, 
			                   GameController.screenHeight/2-70, 
			                   290, 
			                   400),
			          SmartLocalization.LanguageManager.Instance.GetTextValue("Word.YouEarned")+": "+reward,
			          windowGS.label);
			
			// Releasing Escape or pressing the close button both close the popup.
			if (Input.GetKeyUp (KeyCode.Escape) || GUI.Button (new Rect (GameController.screenWidth / 2 - 130,
			                                                                   GameController.screenHeight / 2,
			                                                                   dailyGS.customStyles [5].fixedWidth,
			                                                                   dailyGS.customStyles [5].fixedHeight),
			                                                         string.Empty, dailyGS.customStyles [5])) {
				HideWindow();
				AudioController.Play2dAudio(AudioController.main.menuBack[0],0.2f); 
			}
		}
		
		return false;
	}
	
	public override void OnPop()
	{
		Time.timeScale = 1;
	}
	
	void ShowWindow()
	{
		window = true;
		// While canPop is false the screen stays on the stack until HideWindow sets it back.
		canPop = false;
	}
	
	void HideWindow()
	{
		window = false;
		canPop = true;
	}
	
	public void WatchAd()
	{
		ShowWindow();
		
		GameController.main.SaveGame();
	}
}
