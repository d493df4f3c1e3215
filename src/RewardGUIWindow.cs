/*
 * Shows one reward. DoGUI draws the background, the reward's image, a congratulations line, its
 * description and, when count is positive, a quantity label, all inside a group anchored to the
 * bottom centre of the screen. OnBack draws the Back button and reports true on the pass it is
 * pressed, and OnPop saves the game.
 */
using SmartLocalization;
using UnityEngine;

public class RewardGUIWindow : BaseGUI {
    private GUISkin buttonGS;
    private GUISkin resultsGS;
    private Texture2D coinTex;
    private Texture2D gemTex;
    private Texture2D boxTex;
    private bool[] missionSkip;
    private float newMissionResize;
    private float missionOffset;
    private GUIStyle image;
    private string description;
    /// <summary>
    /// The default of -1 hides the quantity label; only values above 0 show it.
    /// </summary>
    private int count = -1;


    public RewardGUIWindow(string description, GUIStyle image, int count = -1) {
        mainGS = Resources.Load("Rewards") as GUISkin;
        resultsGS = Resources.Load("Results") as GUISkin;
        buttonGS = Resources.Load("SharedButtons") as GUISkin;
        coinTex = Resources.Load("dream_64x64") as Texture2D;
        gemTex = Resources.Load("gem_64x64") as Texture2D;
        boxTex = Resources.Load("mysetrybox128x128") as Texture2D;
        this.image = image;
        this.description = description;
        this.count = count;
    }

    public override void DoUpdate() {

    }

    public override BaseGUI DoGUI(int x = 0, int y = 0) {
        DoBackground(mainGS.customStyles[0], LanguageManager.Instance.GetTextValue("Word.Reward"), 0);

        // The group's left edge centres the panel horizontally and its top sits one panel height
        // above the bottom, so the child rects below are relative to the panel.
        GUI.BeginGroup(new Rect(GameController.screenWidth / 2 - mainGS.customStyles[0].fixedWidth / 2, GameController.screenHeight - mainGS.customStyles[0].fixedHeight, mainGS.customStyles[0].fixedWidth, mainGS.customStyles[0].fixedHeight));
        GUI.Box(new Rect(100, 100, 256, 256), string.Empty, image);
        GUI.Label(new Rect(436, 100, 400, 200), LanguageManager.Instance.GetTextValue("Word.Congratulations"), mainGS.label);
        GUI.Label(new Rect(386, 150, 400, 200), description, mainGS.customStyles[1]);

        if (count > 0) {
            GUI.Label(new Rect(128, 386, 200, 50), "x" + count, mainGS.label);
        }

        GUI.EndGroup();

        return null;
    }

    public override bool OnBack(int x = 0, int y = 0) {
        // Returns true only on the pass where the button is pressed; otherwise false.
        if (GUI.Button(new Rect(GameController.screenWidth / 2 - 120, GameController.screenHeight / 2 + 135, buttonGS.customStyles[22].fixedWidth, buttonGS.customStyles[22].fixedHeight), LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22])) {
            return true;
        }
        return false;
    }

    public override void OnPop() {
        GameController.main.SaveGame();
    }
}
