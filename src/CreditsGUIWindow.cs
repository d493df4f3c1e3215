/*
 * Credits screen: it scrolls the lines of the Credits text asset inside a fixed area, drifting
 * slowly on its own and following drags. DoUpdate handles dragging and fling in screen pixels,
 * while DoGUI draws in scaled GUI coordinates. Both read and write scrollPosition.
 */
using System;
using UnityEngine;

public class CreditsGUIWindow : BaseGUI
{
	private GUISkin buttonGS;

	private Rect scrollAreaMouse;

	private Rect scrollAreaGUI = new Rect (GameController.screenWidth / 2f - 250, GameController.screenHeight / 2f - 202, 500, 404);

	private bool mouseDown = false;

	private int mouseYPos;

	private int scrollYPos;

	private float flingSpeed = 0f;

	private Rect prevMousePos = new Rect();

	private float[] lastMouseYPos = new float[2];

	private Vector2 scrollPosition = Vector2.zero;
	
	private string[] creditString;
	
	public CreditsGUIWindow()
	{
		mainGS = Resources.Load("ExtrasCredits") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;

		// Input positions are in pixels, so the hit area is the GUI scroll area scaled by
		// GUI.matrix.m00 and centred on the real screen.
		scrollAreaMouse = scrollAreaGUI;
		scrollAreaMouse.width *= GUI.matrix.m00;
		scrollAreaMouse.height *= GUI.matrix.m00;
		scrollAreaMouse.x = Screen.width / 2f - 250 * GUI.matrix.m00;
		scrollAreaMouse.y = Screen.height / 2f - 202 * GUI.matrix.m00;

		creditString = (Resources.Load("Credits") as TextAsset).text.Split('\n');
	}
	
	public override void DoUpdate ()
	{
		// Fling speed decays toward zero each frame; at 60 fps the lerp factor is about 0.17, so a
		// speed of 12 drops to about 10.
		flingSpeed = Mathf.Lerp(flingSpeed, 0f, 10 * Time.deltaTime);
		scrollPosition.y += flingSpeed;

		Vector3 mousePos = Input.mousePosition;
		// Input's y grows upward, so it is flipped to match the top-down rect tested by Contains.
		mousePos.y = Screen.height - mousePos.y;
		
		if (!mouseDown) 
		{

			if (scrollAreaMouse.Contains(mousePos) && Input.GetMouseButtonDown(0)) 
			{
				mouseYPos = (int)Input.mousePosition.y;
				scrollYPos = (int)scrollPosition.y;
				mouseDown = true;
				
				flingSpeed = 0;
				prevMousePos.x = Input.mousePosition.x - 10;
				prevMousePos.y = Input.mousePosition.y - 10;
				prevMousePos.width = 20;
				prevMousePos.height = 20;
			}
			
		} 
		else 
		{
			// While dragging, the scroll offset follows the distance moved since the press; moving
			// up 30 pixels raises scrollPosition.y by 30.
			scrollPosition.y = scrollYPos + Input.mousePosition.y - mouseYPos;
			
			if (Input.GetMouseButtonUp(0)) 
			{
				mouseDown = false;
				// Release speed comes from the mouse movement over the last frame.
				flingSpeed = Input.mousePosition.y - lastMouseYPos[0];
			}
		}

		lastMouseYPos[1] = lastMouseYPos[0];
		// This is written after the release check, so at release it still holds the previous
		// frame's position.
		lastMouseYPos[0] = Input.mousePosition.y;
	}
	
	public override BaseGUI DoGUI(int x, int y)
	{	
		DoBackground(mainGS.customStyles[10], SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Credits"), 0);

		// Content height is 40 units per line, which matches the 40-unit spacing of the labels.
		scrollPosition = GUI.BeginScrollView(scrollAreaGUI, scrollPosition, new Rect(0, 0, 0, 40 * (creditString.Length )), GUIStyle.none, GUIStyle.none);
		for(int i = 0; i < creditString.Length; i++)
		{
			GUI.Label(new Rect(0f, 40 * i, 500, 50), creditString[i], mainGS.label);
		}
		GUI.EndScrollView();

		// The automatic drift of 20 units per second runs only while mouse button 0 is not held.
		if(!Input.GetMouseButton(0))
			scrollPosition.y += 20 * Time.deltaTime;

		return null;
		
	}
	
	public override bool OnBack(int x, int y)
	{		
		if(GUI.Button(new Rect(GameController.screenWidth / 2f - 120, GameController.screenHeight / 2f + 190, buttonGS.customStyles[0].fixedWidth, buttonGS.customStyles[0].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]))
		{
			return true;
		}
		
		return false;
	}
	
	public override void OnPop()
	{
	}
}
