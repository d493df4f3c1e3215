using UnityEngine;

public class StartGUIWindow : BaseGUI {
	
	GUISkin buttonGS;
	GUISkin MissionGS;
	GUISkin rewardGS;
	
	int bgRand;
	
	public StartGUIWindow(int offset = 0) {
		
		this.offset = offset;
		mainGS = Resources.Load("StartAndStore") as GUISkin;		
		buttonGS = Resources.Load("SharedButtons") as GUISkin;	
		MissionGS = Resources.Load("Missions") as GUISkin;
		rewardGS = Resources.Load("Rewards") as GUISkin;
		
		bgRand = Random.Range(0,2);	
		
		backBGOffset = new Rect(0.06f,0.11f,0.9f,0.8f);
	}
	
	public override void DoUpdate() {}
	
	public override BaseGUI DoGUI(int x = 0, int y = 0 ) {
		
		DoBackground( mainGS.customStyles[6+bgRand] , string.Empty, 0);
		
		
		if( GUI.Button(new Rect(GameController.screenWidth/2+180,
								GameController.screenHeight/2+30,
								mainGS.customStyles[8].fixedWidth, 
								mainGS.customStyles[8].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Store"), mainGS.customStyles[8]) ) {
			return new CustomizeGUIWindow(offset);
		} 
		
		
		if( GUI.Button(new Rect(GameController.screenWidth/2+315,
								GameController.screenHeight/2+90,
								mainGS.customStyles[9].fixedWidth, 
								mainGS.customStyles[9].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Extras"), mainGS.customStyles[9]) ) {
			return new ExtrasGUIWindow();
		}
		
		
		if( GUI.Button(new Rect(GameController.screenWidth/2+320,
								GameController.screenHeight/2-70,
								mainGS.customStyles[10].fixedWidth, 
								mainGS.customStyles[10].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Awards"), mainGS.customStyles[10]) ) {
			return new AchievementGUIWindow();
		} 
		
		#if (!UNITY_WEBPLAYER && (UNITY_IPHONE || UNITY_ANDROID))		
		if( GPGPControllerScript.main != null && GUI.Button(new Rect(GameController.screenWidth/2+300,
									   						 			   GameController.screenHeight/2-195,
									      					 			   mainGS.customStyles[11].fixedWidth, 
									      					 			   mainGS.customStyles[11].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Leaderboard"), mainGS.customStyles[11]) ) {			
			GPGPControllerScript.main.ShowLeaderBoard();
		} 
		#endif		
		
		if( GUI.Button(new Rect(GameController.screenWidth/2+175,
								GameController.screenHeight/2-120,
								mainGS.customStyles[12].fixedWidth, 
								mainGS.customStyles[12].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Upgrades"), mainGS.customStyles[12]) ) {
			return new UpgradesGUIWindow(offset);
		}
		
		if(AdAnalyticsController.coinsPlacement != null && AdAnalyticsController.coinsPlacement.IsContentAvailable() ) {
			
			
			float t = Mathf.Cos(Time.time * 3.0f);
			
			Rect rect = new Rect(GameController.screenWidth - (300 + 100 * t)/2 - buttonGS.customStyles[5].fixedWidth/2 + GUI.matrix.m03 / GUI.matrix.m00,
											                        GameController.screenHeight - (300 + 100 * t)/2 - buttonGS.customStyles[5].fixedHeight/2 + offset,
											                        300 + 100 * t,300 + 100 * t);
			
			GUI.Box( rect,
					string.Empty, mainGS.customStyles[14]);		
			
		
			if( GUI.Button(new Rect(GameController.screenWidth - buttonGS.customStyles[5].fixedWidth + GUI.matrix.m03 / GUI.matrix.m00,
										                        GameController.screenHeight - buttonGS.customStyles[5].fixedHeight + offset,
										                        buttonGS.customStyles[5].fixedWidth, 
										                        buttonGS.customStyles[5].fixedHeight), 
							   string.Empty, buttonGS.customStyles[5]) ) {
		 	
				return new FreeDreamsGUIWindow(offset);
            }		
		}
        		
        
        
		GUIStyle gstyle = MissionGS.customStyles[0];
		float value = Mathf.PingPong(Time.time * 10.0f, gstyle.fixedHeight* 0.025f);
			
		
		Rect mrect = new Rect(GameController.screenWidth/2-gstyle.fixedWidth / 2 , 
		                     GameController.screenHeight - gstyle.fixedHeight * 0.12f + value ,
		                     gstyle.fixedWidth, gstyle.fixedHeight);
		
		GUI.Box( mrect, SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Missions"), gstyle);
		
		Color col = GUI.color;
		
		GUI.color = new Color(1,1,1,0);	
		if( GUI.Button( mrect ,
		               string.Empty) ){
		
			return new MissionsGUIWindow();
		}
		
		
		GUI.color = col;
		float height = mainGS.customStyles[2].fixedHeight + Mathf.Lerp(0,5.0f, Mathf.Abs(Mathf.Sin(Time.time * 1.8f)));
		float width = mainGS.customStyles[2].fixedWidth + Mathf.Lerp(0,5.0f, Mathf.Abs(Mathf.Sin(Time.time * 1.8f)));
		
		GUIStyle customB = new GUIStyle(mainGS.customStyles[2]);
		customB.fixedHeight = height;
		customB.fixedWidth = width;
		
		if( GUI.Button(new Rect(GameController.screenWidth/2-30,
								GameController.screenHeight/2-85,
								width, height), string.Empty, customB) ) {
			
			return new BoostsGUIWindow(offset);
		}
		
		if(GUI.Button( new Rect(-20 - GUI.matrix.m03 / GUI.matrix.m00,-1 + offset , buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight),
							  string.Empty, GUIStyle.none) ){
			return new CustomizeGUIWindow(offset);
		}
		
		
		GUI.Box( new Rect(-20 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight),
					GameController.main.totalDreams.ToString(), buttonGS.customStyles[12]);
		
		GUI.Label( new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[18].fixedWidth,buttonGS.customStyles[18].fixedHeight),
							string.Empty + GameController.main.totalGems, buttonGS.customStyles[18]);
				
		return null;
	}
	
	public override bool OnBack(int x = 0, int y = 0) {
		return false;
	}
	
	public override void OnPop() {
		
	}
	
	void OnHideUnity (bool isGameShowing) {
        
    }
}
