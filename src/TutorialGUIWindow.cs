/*
 * Shows a paged how-to-play dialog that pauses the game while it is open. The constructor sets
 * Time.timeScale to 0 and loads five upgrade icons, and OnPop sets it back to 1, so the window has
 * to be popped before play resumes. DoGUI draws the frame and the arrow buttons, which step the
 * public tab index with wrap-around. It then draws the page text for the current tab and one
 * indicator dot per page, with the current page's dot in its own style.
 */
using UnityEngine;

public class TutorialGUIWindow : BaseGUI {
	
	GUISkin buttonGS;
	
	public int tab = 0;
	
	/// <summary>
	/// Page count: the arrows keep tab within 0 to tablength-1, and the dot loop draws this many
	/// dots.
	/// </summary>
	int tablength = 5;
	
	/// <summary>
	/// DoGUI looks icons up by page index, so icons[i] is the picture for page i.
	/// </summary>
	Texture2D[] icons = new Texture2D[5];

	public TutorialGUIWindow() {
		
		mainGS = Resources.Load("Achievements") as GUISkin;		
		buttonGS = Resources.Load("SharedButtons") as GUISkin;	
		// Unity's immediate-mode GUI keeps handling events at timeScale 0, so the dialog stays
		// usable while time-driven play stops.
		Time.timeScale = 0;
		
		icons[0] = Resources.Load("Upgrades/dream delve") as Texture2D;
		icons[1] = Resources.Load("Upgrades/magnet_time") as Texture2D;
		icons[2] = Resources.Load("Upgrades/armor") as Texture2D;
		icons[3] = Resources.Load("Upgrades/dash") as Texture2D;
		icons[4] = Resources.Load("Upgrades/magnet_range") as Texture2D;
	}
	
	public override void DoUpdate() {}
	
	public override BaseGUI DoGUI(int x = 0, int y = 0 ) {
		
		//tab
		GUI.Box( new Rect(GameController.screenWidth/2-mainGS.customStyles[0].fixedWidth/2,
								GameController.screenHeight/2-mainGS.customStyles[0].fixedHeight/2, 
								mainGS.customStyles[0].fixedWidth, 
								mainGS.customStyles[0].fixedHeight), 
					 "HOW TO PLAY", mainGS.customStyles[0]);
		
		//background
		GUI.Box(new Rect(GameController.screenWidth/2-mainGS.customStyles[1].fixedWidth/2,
										GameController.screenHeight/2-mainGS.customStyles[1].fixedHeight/2,
										mainGS.customStyles[1].fixedWidth,
										mainGS.customStyles[1].fixedHeight),
													string.Empty, mainGS.customStyles[1]);
		
		
		//previous page arrow
		if( GUI.Button(new Rect(GameController.screenWidth/2-420,
								GameController.screenHeight/2-110, 
								buttonGS.customStyles[1].fixedWidth, 
								buttonGS.customStyles[1].fixedHeight), 
											string.Empty, buttonGS.customStyles[1]) ) {
			tab--;
			// Wraps backwards, so with tablength 5 the previous arrow on page 0 goes to page 4.
			if(tab < 0) tab = tablength-1;
			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		//next page arrow
		if( GUI.Button(new Rect(GameController.screenWidth/2+290,
								GameController.screenHeight/2-110, 
								buttonGS.customStyles[2].fixedWidth, 
								buttonGS.customStyles[2].fixedHeight), 
											string.Empty, buttonGS.customStyles[2]) ) {
			tab++;
			// Wraps forwards, so the next arrow on page 4 returns to page 0.
			if(tab > tablength-1) tab = 0;
			AudioController.Play2dAudio(AudioController.main.menuSide[0], 0.2f);
		}
		
		
		// Pages 0 and 1 show only a title and body text, while pages 2 to 4 also draw icons[tab]
		// to the left. Titles are fixed English strings, and bodies come from the localization
		// table.
		switch(tab) {
			case 0:
				GUI.Label( new Rect(GameController.screenWidth/2-80,
									GameController.screenHeight/2-125, 
									360, 
									80), 
						 "Welcome", mainGS.label);
			
				GUI.Label( new Rect(GameController.screenWidth/2-110,
									GameController.screenHeight/2-60, 
									400, 
									200), 
						 	SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial.Welcome"), mainGS.label);
				break;
			case 1:
				GUI.Label( new Rect(GameController.screenWidth/2-80,
									GameController.screenHeight/2-125, 
									360, 
									80), 
						 "Control", mainGS.label);
			
				GUI.Label( new Rect(GameController.screenWidth/2-110,
									GameController.screenHeight/2-60, 
									400, 
									200), 
						 	SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial.Control"), mainGS.label);
				break;
			
			case 2:
				GUI.DrawTexture(new Rect(GameController.screenWidth/2 - 285,
												GameController.screenHeight/2 - 100, 150,
												150), icons[tab]);
												
				GUI.Label( new Rect(GameController.screenWidth/2-80,
									GameController.screenHeight/2-125, 
									360, 
									80), 
						 "Sacred Armor", mainGS.label);
			
				GUI.Label( new Rect(GameController.screenWidth/2-110,
									GameController.screenHeight/2-60, 
									400, 
									200), 
						 	SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial.Armor"), mainGS.label);
				break;
			case 3:
				GUI.DrawTexture(new Rect(GameController.screenWidth/2 - 285,
												GameController.screenHeight/2 - 100, 150,
												150), icons[tab]);
				GUI.Label( new Rect(GameController.screenWidth/2-80,
									GameController.screenHeight/2-125, 
									360, 
									80), 
						 "Rocket Boots", mainGS.label);
			
				GUI.Label( new Rect(GameController.screenWidth/2-110,
									GameController.screenHeight/2-60, 
									400, 
									200), 
						 	SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial.Dash"), mainGS.label);
				break;
			case 4:
				GUI.DrawTexture(new Rect(GameController.screenWidth/2 - 285,
												GameController.screenHeight/2 - 100, 150,
												150), icons[tab]);
				GUI.Label( new Rect(GameController.screenWidth/2-80,
									GameController.screenHeight/2-125, 
									360, 
									80), 
						 "Dream Magnet", mainGS.label);
			
				GUI.Label( new Rect(GameController.screenWidth/2-110,
									GameController.screenHeight/2-60, 
									400, 
									200), 
						 	SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial.Magnet"), mainGS.label);
				break;
		}
		
		// With tablength 5, every dot lies on row 0, spaced 30 units from screenWidth/2-305. For
		// example, tab 2 highlights the third dot at screenWidth/2-245.
		for( int i = 0; i < tablength; i++ ) {
			
			// Wraps to a new row every 12 dots, 30 units apart; for example dot 13 has row = 1 and
			// sits at column 1 of row 2.
			int row = i / 12;
			
			// Every page except the current one gets style 3, and the current page gets style 4.
			if(i != tab) {
				GUI.Label( new Rect(GameController.screenWidth/2 -305 + (i-row*12) * 30,
								GameController.screenHeight/2 +135 + row*30, 
								buttonGS.customStyles[3].fixedWidth, 
								buttonGS.customStyles[3].fixedHeight), 
					  string.Empty, buttonGS.customStyles[3]);
			}
			else {
				GUI.Label( new Rect(GameController.screenWidth/2 -305 + (i-row*12) * 30,
								GameController.screenHeight/2 +135 + row*30, 
								buttonGS.customStyles[4].fixedWidth, 
								buttonGS.customStyles[4].fixedHeight), 
					  string.Empty, buttonGS.customStyles[4]);
			}
		}		
		
		return null;
	}
	
	public override bool OnBack(int x = 0, int y = 0) {
		// Returns true only in the pass where the localized Back button is clicked, and false
		// otherwise.
		if( GUI.Button(new Rect(GameController.screenWidth/2+80,
								GameController.screenHeight/2+112, 
								buttonGS.customStyles[0].fixedWidth, 
								buttonGS.customStyles[0].fixedHeight), 
					  SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]) ) {
			return true;
		}		
		
		return false;
	}
	
	public override void OnPop() {
		// Sets 1 rather than a saved value, so any time scale in use before the tutorial opened is
		// not restored.
		Time.timeScale = 1;
	}
}
