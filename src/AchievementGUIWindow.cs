/*
 * Shows the achievements list with drag-to-scroll and fling inertia. DoUpdate turns mouse drags
 * into the vertical offset subWindowV2.y. DoGUI passes the negated offset to
 * AchievementController.main.DrawToGUI and stores the negated result, so whatever the drawer
 * returns overrides the drag.
 */
using SmartLocalization;
using UnityEngine;

public class AchievementGUIWindow : BaseGUI {
	Rect scrollAreaGUI = new Rect (GameController.screenWidth / 2f - 285, GameController.screenHeight / 2f - 180, 580, 350);
	/// <summary>
	/// Same box as scrollAreaGUI, but in real screen pixels so it can be hit-tested against the
	/// mouse; at scale 2 on a 1920-wide screen, x is 960 - 570 = 390 and width is 1160.
	/// </summary>
	Rect scrollAreaMouse;
	Rect prevMousePos = new Rect ();

	GUISkin buttonGS;

	Vector2 subWindowV2 = Vector2.zero;

	bool mouseDown;
	int mouseYPos;
	int scrollYPos;
	/// <summary>
	/// Mouse y from the last two frames, so the release speed is measured across both of them.
	/// </summary>
	float[] lastMouseYPos = new float[2];
	float scrollVelocity;
	
	public AchievementGUIWindow() {
		mainGS = Resources.Load("Achievements") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;

		scrollAreaMouse = scrollAreaGUI;
		scrollAreaMouse.width *= GUI.matrix.m00;
		scrollAreaMouse.height *= GUI.matrix.m00;
		scrollAreaMouse.x = Screen.width / 2f - 285f * GUI.matrix.m00;
		scrollAreaMouse.y = Screen.height / 2f - 180f * GUI.matrix.m00;
	}
	
	public override void DoUpdate () {
		// Inertia loses about 10·deltaTime of its value each frame, roughly 17% at 60 fps.
		scrollVelocity = Mathf.Lerp (scrollVelocity, 0, 10.0f * Time.deltaTime);
		subWindowV2.y += scrollVelocity;

		Vector3 mousePos = Input.mousePosition;
		// Input counts y from the bottom, while GUI rects count from the top.
		mousePos.y = Screen.height - mousePos.y;
		if (!mouseDown) {
			if (scrollAreaMouse.Contains (mousePos) && Input.GetMouseButtonDown (0)) {
				mouseYPos = (int)Input.mousePosition.y;
				scrollYPos = (int)subWindowV2.y;
				mouseDown = true;
				scrollVelocity = 0;
				prevMousePos.x = Input.mousePosition.x - 10;
				prevMousePos.y = Input.mousePosition.y - 10;
				prevMousePos.width = 20;
				prevMousePos.height = 20;
			}
		} else {
			// While the button is held, the offset follows the mouse from the grab point: moving
			// up 30 pixels adds 30.
			subWindowV2.y = scrollYPos + Input.mousePosition.y - mouseYPos;
			if (Input.GetMouseButtonUp (0)) {
				mouseDown = false;
				scrollVelocity = Input.mousePosition.y - lastMouseYPos[1];
			}
		}
		lastMouseYPos [1] = lastMouseYPos [0];
		lastMouseYPos [0] = Input.mousePosition.y;
    }


	public override BaseGUI DoGUI(int x = 0, int y = 0) {
		DoBackground(mainGS.customStyles [0], LanguageManager.Instance.GetTextValue("Name.Achievements"), 0);

		
		subWindowV2.y = -AchievementController.main.DrawToGUI (scrollAreaGUI, 0.7f, -subWindowV2.y, false);

		if (GPGPControllerScript.main != null && GUI.Button (new Rect (GameController.screenWidth / 2f - 295, GameController.screenHeight / 2f + 140, buttonGS.customStyles [26].fixedWidth + 80, buttonGS.customStyles [26].fixedHeight + 40), string.Empty, buttonGS.customStyles [26]))
			GPGPControllerScript.main.ShowAchievementBoard ();

		return null;
	}
	
    public override bool OnBack(int x = 0, int y = 0) {
		if (GUI.Button(new Rect(GameController.screenWidth / 2f + 50, GameController.screenHeight / 2f + 170, buttonGS.customStyles[0].fixedWidth, buttonGS.customStyles[0].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22])) {
			return true;
		}
		return false;
    }
	
	
	public override void OnPop() {
	}
}
