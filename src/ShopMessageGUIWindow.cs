/*
 * Shows one message over a background from the BuyMessage skin with a localized Back button, and
 * saves the game when the window is closed.
 */
using UnityEngine;

public class ShopMessageGUIWindow : BaseGUI {
	
	GUISkin buttonGS;
    GUISkin windowGS;
	string message = string.Empty;
	
	public ShopMessageGUIWindow(string message) {
		this.message = message;
		// mainGS is the inherited skin field that DoBackground and the message label both read.
		mainGS = Resources.Load("BuyMessage") as GUISkin;		
		buttonGS = Resources.Load("SharedButtons") as GUISkin;	
        windowGS = Resources.Load("Window") as GUISkin;	
		
	}
	
	public override void DoUpdate() {}
	
	public override BaseGUI DoGUI(int x = 0, int y = 0 ) {
		
		DoBackground( mainGS.customStyles[0] , string.Empty, 0);
	
		GUI.Label( new Rect(145,255,750,210),
					 message,
					 mainGS.label);
		
		
		
		return null;
	}
	
	public override bool OnBack(int x = 0, int y = 0) {
		if( GUI.Button(new Rect(GameController.screenWidth/2-360,
								GameController.screenHeight/2+95, 
								buttonGS.customStyles[22].fixedWidth, 
								buttonGS.customStyles[22].fixedHeight), 
					  SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]) ) {
			return true;
		}
		
		return false;
	}
	
	public override void OnPop() {
        // Saving runs on pop, so each time this message window is dismissed the game is saved
        // once.
        GameController.main.SaveGame();
	}
}
