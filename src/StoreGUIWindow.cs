/*
 * Draws the store menu: a titled background and two image buttons, one opening the upgrades window
 * and one the customize window, each given the same vertical offset this window received. DoGUI
 * returns the window that was picked, or null when nothing was clicked. OnBack draws the localized
 * Back button and reports its click.
 */
using UnityEngine;

public class StoreGUIWindow : BaseGUI {
	
	GUISkin buttonGS;
	
	public StoreGUIWindow(int offset = 0) {
		
		this.offset = offset;
		mainGS = Resources.Load("StartAndStore") as GUISkin;		
		buttonGS = Resources.Load("SharedButtons") as GUISkin;	
	}
	
	public override void DoUpdate() {}
	
	public override BaseGUI DoGUI(int x = 0, int y = 0) {
		
		DoBackground( mainGS.customStyles[1] , SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Store"), 0);
		
		if( GUI.Button(new Rect(GameController.screenWidth/2-120,
								GameController.screenHeight/2-110,
								mainGS.customStyles[3].fixedWidth, 
								mainGS.customStyles[3].fixedHeight), 
											string.Empty, mainGS.customStyles[3]) ) {
			return new UpgradesGUIWindow(offset);
		}
		
		if( GUI.Button( new Rect(GameController.screenWidth/2-120,
								GameController.screenHeight/2-10, 
								mainGS.customStyles[4].fixedWidth, 
								mainGS.customStyles[4].fixedHeight), 
											string.Empty, mainGS.customStyles[4]) ) {
			return new CustomizeGUIWindow(offset);
		}
		
		// Null when neither button was clicked in this GUI pass.
		return null;
	}
	
	public override bool OnBack(int x = 0, int y = 0) {
		if( GUI.Button(new Rect(GameController.screenWidth/2-120,
								GameController.screenHeight/2+90, 
								buttonGS.customStyles[22].fixedWidth, 
								buttonGS.customStyles[22].fixedHeight), 
					  SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]) ) {
			return true;
		}
		
		return false;
	}
	
	public override void OnPop() {
		
	}
}
