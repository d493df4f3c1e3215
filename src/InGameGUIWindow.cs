/*
 * Draws the in-run HUD and reports when the run screen may be left. DoGUI shows an armour-set icon
 * when a full set is worn, the dream and gem counters, and the flame level when it is above zero.
 * It also draws a top-right panel with the current distance and the best distance. The pause
 * button in that panel returns a new PauseGUIWindow to the caller of DoGUI. OnBack returns true
 * only once the player is dead.
 */
using UnityEngine;

public class InGameGUIWindow : BaseGUI
{
	int armourSetIconSize = 65;
	
	GUISkin buttonGS;
	
	public bool resetAll = true;
	
	Texture2D armourSetIcon;
	
	public InGameGUIWindow()
	{
		mainGS = Resources.Load("InGame") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		armourSetIcon = Resources.Load("costume_bonus_cube") as Texture2D;
	}
		
	public override void DoUpdate()
	{
	}
	
	public override BaseGUI DoGUI(int x=0, int y=0)
	{
		// GetFullSet returns -1 when no full set is worn, so the icon is skipped.
		if(CustomizeController.main.GetFullSet() != -1)
		{
			// Subtracting m03/m00 undoes the GUI matrix's horizontal translation in GUI units to
			// pin the icon to the left edge; with m03 = 100 and m00 = 2, x = 10 - 50 = -40.
			GUI.DrawTexture(new Rect(10 - (GUI.matrix.m03 / GUI.matrix.m00), 
			                		mainGS.customStyles[0].fixedHeight-25, 
				            		armourSetIconSize, 
				            		armourSetIconSize), armourSetIcon);
		}
		
		GUI.Box(new Rect(-20 - (GUI.matrix.m03 / GUI.matrix.m00), 
		                 		-1, 
		                 		mainGS.customStyles[0].fixedWidth, 
		                 		mainGS.customStyles[0].fixedHeight), 
		        			GameController.main.totalDreams.ToString(), 
		        			mainGS.customStyles[0]);
		GUI.Label(new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00,
		                   -1, 
		                   buttonGS.customStyles[18].fixedWidth, 
		                   buttonGS.customStyles[18].fixedHeight),
		          ""+GameController.main.totalGems,
		          buttonGS.customStyles[18]);
		// The flame counter appears only for a positive level.
		if(PlayerControl.main._flameLvl > 0)
		{
			GUI.Box(new Rect(360 - GUI.matrix.m03 / GUI.matrix.m00,
			                 -20, 
			                 mainGS.customStyles[0].fixedWidth, 
			                 mainGS.customStyles[0].fixedHeight), 
			        PlayerControl.main._flameLvl.ToString(), 
			        mainGS.customStyles[6]);
		}
		
		// Anchored to the right edge: the panel width is subtracted from screenWidth and the
		// matrix offset is added, the opposite sign from the left-edge items.
		GUI.BeginGroup(new Rect(GameController.screenWidth - mainGS.customStyles[1].fixedWidth + 30 + GUI.matrix.m03 / GUI.matrix.m00, 
		                 			-1, 
		                 			mainGS.customStyles[1].fixedWidth, 
		                 			mainGS.customStyles[1].fixedHeight));
		
		GUI.Box(new Rect(0, 0, 
		                 mainGS.customStyles[1].fixedWidth, 
		                 mainGS.customStyles[1].fixedHeight), string.Empty, mainGS.customStyles[1]);
		        
		// The cast truncates the score, so 123.9 is shown as 123M.
		GUI.Label(new Rect(90, 8, 300, 100), 
		          SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Distance") +": "+(int)GameController.main.playerControl.score+"M", mainGS.label);
       	
		GUI.Label(new Rect(90, 40, 300, 100), 
		          SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Best")+": "+GameController.main.highestScore+"M", mainGS.label);
		        
		// The group is closed before the pause screen is returned, so BeginGroup stays balanced.
		if (GUI.Button(new Rect(369, 0, mainGS.customStyles[2].fixedWidth, mainGS.customStyles[2].fixedHeight), string.Empty, mainGS.customStyles[2]))
		{
			GUI.EndGroup();
			return new PauseGUIWindow();
		}
		GUI.EndGroup();
		return null;
	}
	
	public override bool OnBack(int x=0, int y=0)
	{
		if(GameController.main.playerControl.isDead)
		{
			return true;
		}
		return false;
	}
	
	public override void OnPop()
    {
    }
}
