/*
 * Runs the extras screen with toggles for sound effects and music, and a button that opens the
 * credits. While window is true, DoGUI greys out its controls and OnBack draws a popup in place of
 * the back button, either a coin reward message or a login prompt. Escape or the popup's button
 * closes it through HideWindow, which changes window and canPop together. Leaving the screen saves
 * the game.
 */
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Screen for the extras menu, containing credits and the sound toggles
/// </summary>
public class ExtrasGUIWindow : BaseGUI {

	private GUISkin buttonGS;
	private GUISkin windowGS;
	private GUISkin dailyGS;

	/// <summary>
	/// Set by ShowWindow and HideWindow; while true the popup is drawn and the other controls are
	/// disabled.
	/// </summary>
	public bool window = false;
	/// <summary>
	/// Coin amount shown in the congratulation popup.
	/// </summary>
	private int reward;

	// Constructor
	public ExtrasGUIWindow()
	{
		this.mainGS = Resources.Load("ExtrasCredits") as GUISkin;
		this.buttonGS = Resources.Load("SharedButtons") as GUISkin;
		this.windowGS = Resources.Load("Window") as GUISkin;
		this.dailyGS = Resources.Load("Daily") as GUISkin;
	}

	// Update function
	public override void DoUpdate()
	{
	}

	/// <summary>
	/// Gets the screen's GUI
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public override BaseGUI DoGUI(int x = 0, int y = 0)
	{
		this.DoBackground(this.mainGS.customStyles[0], LanguageManager.Instance.GetTextValue("Name.Extras"), 0f);
		if (window)
		{
			// GUI.enabled is a global IMGUI state. It must be turned back on at the end on every
			// path, but the Credits return skips that.
			GUI.enabled = false;
		}
		// On off coin sound
		if (GameController.main.soundVolume > 0f)
		{
			// Only one button style is drawn for each toggle, showing its current state. Style 8
			// means sound is on and muting sets AudioListener.volume to 0; style 9 means it is off
			// and turning it on plays a confirmation sound.
			if (GUI.Button(new Rect(GameController.screenWidth / 2f + 45f, GameController.screenHeight / 2f - 170f, this.mainGS.customStyles[8].fixedWidth, this.mainGS.customStyles[8].fixedHeight), string.Empty, this.mainGS.customStyles[8]))
			{
				GameController.main.soundVolume = 0f;
				AudioListener.volume = 0f;
			}
		}
		else if (GUI.Button(new Rect(GameController.screenWidth / 2f + 45f, GameController.screenHeight / 2f - 170f, this.mainGS.customStyles[9].fixedWidth, this.mainGS.customStyles[9].fixedHeight), string.Empty, this.mainGS.customStyles[9]))
		{
			GameController.main.soundVolume = 1f;
			AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
			AudioListener.volume = 1f;
		}

		// On off music
		if (!GameController.main.musicPause)
		{
			// Music plays unless musicPause is set; the flag and the AudioController pause or
			// resume are changed together so they stay in step.
			if (GUI.Button(new Rect(GameController.screenWidth / 2f - 280f, GameController.screenHeight / 2f - 170f, this.mainGS.customStyles[6].fixedWidth, this.mainGS.customStyles[6].fixedHeight), string.Empty, this.mainGS.customStyles[6]))
			{
				AudioController.Play2dAudio(AudioController.main.menuBack[0], 0.2f, false);
				AudioController.main.PauseMusic();
				GameController.main.musicPause = true;
			}
			
		}
		else if (GUI.Button(new Rect(GameController.screenWidth / 2f - 280f, GameController.screenHeight / 2f - 170f, this.mainGS.customStyles[7].fixedWidth, this.mainGS.customStyles[7].fixedHeight), string.Empty, this.mainGS.customStyles[7]))
		{
			AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
			GameController.main.musicPause = false;
			AudioController.main.ResumeMusic();
		}

		// Credits Menu
		if (GUI.Button(new Rect(GameController.screenWidth / 2f - 280f, GameController.screenHeight / 2f + 125f, this.mainGS.customStyles[1].fixedWidth, this.mainGS.customStyles[1].fixedHeight), LanguageManager.Instance.GetTextValue("Name.Credits"), buttonGS.customStyles[22]))
		{
			// Returning a new window opens the credits screen.
			return new CreditsGUIWindow();
		}

		if (window)
		{
			GUI.enabled = true;
		}

		return null;
	}

	/// <summary>
	/// Handle bakc button and escape key
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public override bool OnBack(int x = 0, int y = 0)
	{
		// While the popup is open, the back button is not drawn; Escape closes the popup below
		// instead.
		if (!window && GUI.Button(new Rect(GameController.screenWidth / 2f + 45f, GameController.screenHeight / 2f + 125f, this.buttonGS.customStyles[0].fixedWidth, this.buttonGS.customStyles[0].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]))
		{
			return true;
		}
		if (window)
		{
			// sharedFB chooses between the reward popup and the login prompt.
			if (GameController.main.sharedFB == true)
			{
				GUI.Box(new Rect(GameController.screenWidth / 2f - this.windowGS.customStyles[0].fixedWidth / 2f, GameController.screenHeight / 2f - this.windowGS.customStyles[0].fixedHeight / 2f, this.windowGS.customStyles[0].fixedWidth, this.windowGS.customStyles[0].fixedHeight), string.Empty, this.windowGS.customStyles[0]);
				GUI.Label(new Rect(GameController.screenWidth / 2f - 145, GameController.screenHeight / 2f - 110f, 290f, 400f), LanguageManager.Instance.GetTextValue("Word.Congratulations"), this.windowGS.label);
				GUI.Label(new Rect(GameController.screenWidth / 2f - 145, GameController.screenHeight / 2f - 70f, 290f, 400f), string.Concat(new object[]
				{
				LanguageManager.Instance.GetTextValue("Word.YouEarned"),
				": ",
				this.reward,
				" ",
				LanguageManager.Instance.GetTextValue("Word.Coins")
				}), this.windowGS.label);

				// Escape is read with GetKeyUp, so releasing the key closes the popup.
				if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth / 2f - 130f, GameController.screenHeight / 2f, this.dailyGS.customStyles[5].fixedWidth, this.dailyGS.customStyles[5].fixedHeight), string.Empty, this.dailyGS.customStyles[5]) == true)
				{
					this.HideWindow();
					AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
				}
			}
			else
			{
				this.DoBackground(this.windowGS.customStyles[4], string.Empty, 0f);
				GUI.Label(new Rect(GameController.screenWidth / 2f - 240f, GameController.screenHeight / 2f - 100f, 500f, 400f), LanguageManager.Instance.GetTextValue("Word.LoginToEarn1"), this.windowGS.label);
				if (Input.GetKeyUp(KeyCode.Escape) || GUI.Button(new Rect(GameController.screenWidth / 2f - 130f, GameController.screenHeight / 2f + 50f, this.dailyGS.customStyles[5].fixedWidth, this.dailyGS.customStyles[5].fixedHeight), string.Empty, this.dailyGS.customStyles[5]) == true)
				{
					this.HideWindow();
					AudioController.Play2dAudio(AudioController.main.menuForward[0], 0.2f, false);
				}
			}

		}
		return false;
	}

	/// <summary>
	/// Save on pop
	/// </summary>
	public override void OnPop()
	{
		// Persists the sound and music choices made on this screen through the game's save.
		GameController.main.SaveGame();
	}

	private void ShowWindow()
	{
		this.window = true;
		// Clearing canPop while the popup is open pairs it with window; HideWindow sets both back.
		this.canPop = false;
	}

	private void HideWindow()
	{
		this.window = false;
		this.canPop = true;
	}
}
