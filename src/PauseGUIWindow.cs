/*
 * Pauses the run and shows the pause screen. The constructor sets timeScale to 0, and Resume, Main
 * Menu and OnPop each set it back to 1. DoGUI shows the pickup and dream totals and a scrollable
 * achievement list drawn by AchievementController.DrawToGUI. It passes the current scroll offset
 * to DrawToGUI and takes back the value that comes back. DoUpdate scrolls the list by dragging
 * with the mouse and keeps it coasting after release with a decaying velocity.
 */
using UnityEngine;

public class PauseGUIWindow : BaseGUI
{
	GUISkin buttonGS;
	GUISkin pauseGS;
	Rect scrollAreaMouse;
	bool mouseDown;
	int mouseYPos;
	int scrollYPos;
	float acceleration;
	/// <summary>
	/// In GUI units; scrollAreaMouse is the same area in screen pixels, used for hit testing the
	/// mouse.
	/// </summary>
	Rect scrollAreaGUI = new Rect(GameController.screenWidth / 2 - 435, GameController.screenHeight / 2 - 220, 560, 500);

	Rect prevMousePos = new Rect();
	float[] lastMouseYPos = new float[2];
	Vector2 subWindowV2 = Vector2.zero;

	public PauseGUIWindow()
	{
		pauseGS = Resources.Load("Pause") as GUISkin;
		mainGS = Resources.Load("Results") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;
		this.backBGOffset = new Rect(0.05f,0.12f,0.92f,0.82f);
		Time.timeScale = 0;
		scrollAreaMouse = scrollAreaGUI;
		// The size is scaled by m00 and the position rebuilt around the screen centre; with m00 =
		// 2, x = Screen.width/2 - 870.
		scrollAreaMouse.width *= GUI.matrix.m00;
		scrollAreaMouse.height *= GUI.matrix.m00;
		scrollAreaMouse.x = Screen.width / 2 - (435 * GUI.matrix.m00);
		scrollAreaMouse.y = Screen.height / 2 - (220 * GUI.matrix.m00);
	}
	
	public override void DoUpdate()
	{
		// Lerping toward 0 by 0.2 removes 20% of the velocity each update: 10, then 8, then 6.4.
		acceleration = Mathf.Lerp(acceleration, 0, 0.2f);
		subWindowV2.y += acceleration;

		Vector3 mousePos = Input.mousePosition;
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
		// flipped before Contains.
		mousePos.y = Screen.height - mousePos.y;

		if (!mouseDown)
		{
			if (scrollAreaMouse.Contains(mousePos) && Input.GetMouseButtonDown (0))
			{
				// The unflipped y is stored, and the drag formula below also uses unflipped y, so
				// dragging upward raises the offset.
				mouseYPos = (int)Input.mousePosition.y;
				scrollYPos = (int)subWindowV2.y;
				mouseDown = true;
				acceleration = 0;

				prevMousePos.x = Input.mousePosition.x - 10;
				prevMousePos.y = Input.mousePosition.y - 10;

				prevMousePos.width = 20;
				prevMousePos.height = 20;
			}
		}
		else
		{
			// The offset follows the pointer, e.g. a start offset of 40 and a pointer 30 px above
			// its start gives 70.
			subWindowV2.y = scrollYPos + Input.mousePosition.y - mouseYPos;

			if (Input.GetMouseButtonUp (0))
			{
				mouseDown = false;
				// lastMouseYPos[1] still holds y from two updates earlier, so the coasting
				// velocity is the movement over the last two updates.
				acceleration = Input.mousePosition.y - lastMouseYPos[1];
			}
		}


		// Shifting the history must happen after the release check, or the release would read the
		// wrong sample.
		lastMouseYPos[1] = lastMouseYPos[0];
		lastMouseYPos[0] = Input.mousePosition.y;
	}
	
	public override BaseGUI DoGUI(int x=0, int y=0)
	{
		DoBackground(pauseGS.customStyles[0],SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Pause"));
		
		// A copy, so setting fontSize does not change the shared skin style.
		GUIStyle button = new GUIStyle(buttonGS.customStyles[22]);
		button.fontSize = 24;
		if(GUI.Button(new Rect(GameController.screenWidth/2+175, 
		                          		GameController.screenHeight/2+90, 
		                           		buttonGS.customStyles[6].fixedWidth, 
		                           		buttonGS.customStyles[6].fixedHeight),
		              SmartLocalization.LanguageManager.Instance.GetTextValue("Word.MainMenu"),button))
		{
			AudioController.Play2dAudio(AudioController.main.menuExit[0],0.2f); 
			GameController.main.SaveGame();
			Time.timeScale = 1;
			// On iOS you must un-pause before changing the scene or all sound effects play.
			Application.LoadLevel(0);
		}
		
		if(GUI.Button(new Rect(GameController.screenWidth/2+175, 
		                          		GameController.screenHeight/2-10, 
		                           		buttonGS.customStyles[11].fixedWidth, 
		                           		buttonGS.customStyles[11].fixedHeight),
		              string.Empty,buttonGS.customStyles[11]))
		{
			AudioController.Play2dAudio(AudioController.main.menuForward[0],0.2f); 
			return new ExtrasGUIWindow();
		}
		
		GUI.Box(new Rect(GameController.screenWidth/2+165, 
		                 		GameController.screenHeight/2-240, 
		                 		260, 
		                 		235), 
		        string.Empty, pauseGS.customStyles[5]);
		GUI.Label(new Rect(GameController.screenWidth/2+175, GameController.screenHeight/2-220, 240, 100),GameController.main.playerControl.pickupCount.ToString(), pauseGS.customStyles[4]);
		GUI.Label(new Rect(GameController.screenWidth/2+175, GameController.screenHeight/2-170, 240, 100),SmartLocalization.LanguageManager.Instance.GetTextValue("Word.DreamsCollected"), pauseGS.customStyles[3]);
		GUI.Label(new Rect(GameController.screenWidth/2+175, GameController.screenHeight/2-100, 240, 100),GameController.main.totalDreams.ToString(), pauseGS.customStyles[4]);
		GUI.Label(new Rect(GameController.screenWidth/2+175, GameController.screenHeight/2-50, 240, 100),SmartLocalization.LanguageManager.Instance.GetTextValue("Word.TotalDreams"), pauseGS.customStyles[3]);

		//Achievements.

		subWindowV2.y = -AchievementController.main.DrawToGUI(scrollAreaGUI, 0.9f, -subWindowV2.y);

		return null;
	}
	
	public override bool OnBack(int x=0, int y=0)
	{
		if(GUI.Button(new Rect(GameController.screenWidth/2+175, GameController.screenHeight/2+190, pauseGS.customStyles[1].fixedWidth, pauseGS.customStyles[1].fixedHeight),SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Resume"),buttonGS.customStyles[22]))
		{
			// Restored here as well as in OnPop.
			Time.timeScale = 1;
			return true;
		}
		return false;
	}
	
	public override void OnPop()
    {
		Time.timeScale = 1;
    }
}
