/*
 * Shows a full-screen tutorial overlay and freezes game time while it is up. The constructor sets
 * timeScale to 0, and OnPop restores it to 1. DoUpdate counts updates after level loading ends,
 * capping the count at 5. Once that count passes 1, any key sets next, so OnBack returns true and
 * the overlay can be dismissed. A key held during loading therefore cannot dismiss it straight
 * away.
 */
using UnityEngine;

public class InGameTutorialWindow : BaseGUI
{
	GUISkin tutorialGS;
	bool next;
	int loaded;

	public bool showTapNext = true;

	public InGameTutorialWindow()
	{
		mainGS = Resources.Load("InGame") as GUISkin;
		tutorialGS = Resources.Load("Tutorial") as GUISkin;
		Time.timeScale = 0;
	}
	
	public override void DoUpdate()
	{
		// Needs at least two non-loading updates before input counts.
		if(Input.anyKey && loaded > 1)
		{
			next = true;
		}
		if(Application.isLoadingLevel == false && loaded < 5)
		{
			loaded++;
		}
	}
	
	public override BaseGUI DoGUI(int x=0, int y=0)
	{
		// Converts the whole screen into GUI units by undoing the matrix translation and scale,
		// padded by 1 unit on every side.
		Rect backgroundArea = new Rect(-GUI.matrix.m03 / GUI.matrix.m00-1, -GUI.matrix.m13 / GUI.matrix.m00-1, Screen.width / GUI.matrix.m00 + 2, Screen.height / GUI.matrix.m00 + 2);
		GUI.Box(backgroundArea, string.Empty, tutorialGS.customStyles[0]);

		if(showTapNext)
		{
			Rect spriteArea = new Rect(GameController.screenWidth*.95f + GUI.matrix.m03 / GUI.matrix.m00-backgroundArea.width*.2f, backgroundArea.center.y*1.45f , GameController.screenWidth*.2f,GameController.screenHeight*.2f);
			GUI.Box(spriteArea, string.Empty, tutorialGS.customStyles[1]);
		}
		return null;
	}
	
	public override bool OnBack(int x=0, int y=0)
	{
		return next;
	}
	
	public override void OnPop()
    {
		Time.timeScale = 1;
    }
}
