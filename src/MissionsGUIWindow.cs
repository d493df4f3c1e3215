/*
 * Shows the current mission with its localized name and text and its percentage complete. While
 * MissionStart lies in the future, it also shows a countdown to that time. The reward-spinner
 * button pushes a DailyGUIWindow straight onto MenuGUI.main.gui instead of returning it from
 * DoGUI. OnBack draws the back button, and OnPop saves the game when the screen is left.
 */
using UnityEngine;
using System;

public class MissionsGUIWindow : BaseGUI
{
	GUISkin buttonGS;
	GUISkin resultsGS;
	Texture2D coinTex;
	Texture2D gemTex;
	Texture2D boxTex;
	bool[] missionSkip;
	
	float missionOffset = 0;

	public MissionsGUIWindow()
	{
		mainGS = Resources.Load("Missions") as GUISkin;
		resultsGS = Resources.Load("Results") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		coinTex = Resources.Load("dream_64x64") as Texture2D;
		gemTex = Resources.Load("gem_64x64") as Texture2D;
		boxTex = Resources.Load("mysetrybox128x128") as Texture2D;
	}
	
	public override void DoUpdate()
	{
	}
	
	public override BaseGUI DoGUI(int x=0, int y=0)
	{
		GUI.Box(new Rect(-20 - (GUI.matrix.m03 / GUI.matrix.m00),
		                 -1,
		                 mainGS.customStyles[1].fixedWidth, 
		                 mainGS.customStyles[1].fixedHeight), 
		        GameController.main.totalDreams.ToString(), mainGS.customStyles[1]);
		GUI.Label(new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00, 
		          		-1, 
		          		buttonGS.customStyles[18].fixedWidth,
		          		buttonGS.customStyles[18].fixedHeight),
		          ""+GameController.main.totalGems,
		        buttonGS.customStyles[18]);
		DoBackground(mainGS.customStyles[0],SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Missions"));
		
		// The group is centred horizontally and sits against the bottom of the screen, so the
		// labels below use coordinates inside the panel.
		GUI.BeginGroup(new Rect(GameController.screenWidth/2-mainGS.customStyles[0].fixedWidth/2, 
		                        		GameController.screenHeight-mainGS.customStyles[0].fixedHeight, 
		                        		mainGS.customStyles[0].fixedWidth, 
		                        		mainGS.customStyles[0].fixedHeight));
		GUI.Label(new Rect(200,80,500,50),
		          SmartLocalization.LanguageManager.Instance.GetTextValue(MissionController.main.currentMission.missionName),
		          resultsGS.customStyles[8]);
		GUI.Label(new Rect(200,130,500,50),
		          SmartLocalization.LanguageManager.Instance.GetTextValue(MissionController.main.currentMission.missionText),
		          resultsGS.customStyles[8]);
		GUI.Label(new Rect(600,90,400,50),
		          MissionController.main.GetPercentageComplete()+"%",
		          resultsGS.customStyles[7]);

		// ts is negative once MissionStart has passed, which is why it is only displayed inside
		// the check below.
		TimeSpan ts = MissionController.main.MissionStart - DateTime.Now;
		if(MissionController.main.MissionStart > DateTime.Now)
		{
			// TimeSpan.Hours runs from 0 to 23 and whole days are dropped, so 1 day 2 h 5 min 9 s
			// shows as 02:05:09.
			GUI.Label(new Rect(700,60,200,50), 
				          string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds),
				          resultsGS.customStyles[5]);
		}
		GUI.EndGroup();
		
		if(GUI.Button(new Rect(GameController.screenWidth/2-146, GameController.screenHeight/2, buttonGS.customStyles[25].fixedWidth, buttonGS.customStyles[25].fixedHeight),"REWARD SPINNER",buttonGS.customStyles[25]))
		{
			MenuGUI.main.gui.Push(new DailyGUIWindow());
		}
		return null;
	}
	
	public override bool OnBack(int x=0, int y=0)
	{
		if(GUI.Button(new Rect(GameController.screenWidth/2-120, GameController.screenHeight/2+135, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight),SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"),buttonGS.customStyles[22]))
		{
			return true;
		}
		return false;
	}
	
	public override void OnPop()
    {
		// Saves on leaving so mission progress shown here is persisted.
		GameController.main.SaveGame();
    }
}
