/*
 * Boost selection screen: it draws five boost slots over the shared pulsing background, lets the
 * player buy or activate boosts with dreams, and shows the dream and gem totals in the top bar.
 * The Done button saves and loads level 1, and returns an InGameTutorialWindow when the tutorial
 * has not been shown yet. Tapping the dream counter returns a CustomizeGUIWindow; otherwise DoGUI
 * returns null. Armour and distance boosts are passed in pairs so that only one boost of each pair
 * can be used.
 */
using UnityEngine;

public class BoostsGUIWindow : BaseGUI
{
	private GUISkin buttonGS;
	private GUISkin resultsGS;

	private GameController.Boost blank = new GameController.Boost();

	private Texture2D magnetTex;
	private Texture2D dashTex;
	private Texture2D armourTex;
	private Texture2D coinTex;

	public BoostsGUIWindow(int offset)
	{
		// offset shifts the top-bar counters vertically.
		this.offset = offset;
		mainGS = Resources.Load("Boosts") as GUISkin;
		resultsGS = Resources.Load("Results") as GUISkin;
		buttonGS = Resources.Load("SharedButtons") as GUISkin;


		magnetTex = Resources.Load("Upgrades/magnet_rangeV3") as Texture2D;
		dashTex = Resources.Load("Upgrades/dashV2") as Texture2D;
		armourTex = Resources.Load("Upgrades/armorV3") as Texture2D;
		coinTex = Resources.Load ("dream_64x64") as Texture2D;
		backBGOffset = new Rect(0.05f, 0.15f, 0.92f, 0.78f);
	}
	
	public override void DoUpdate ()
	{
	}
	
	public override BaseGUI DoGUI(int x, int y)
	{			
		DoBackground(mainGS.customStyles[0], SmartLocalization.LanguageManager.Instance.GetTextValue("Name.Boosts"), 0);

		// Done button
		if (GUI.Button (new Rect(GameController.screenWidth / 2f + 200, GameController.screenHeight / 2f + 135, resultsGS.customStyles[1].fixedWidth, resultsGS.customStyles[1].fixedHeight), string.Empty, resultsGS.customStyles[1]))
		{
			GameController.main.SaveGame();

			if(!GameController.main.tutorialShown )
			{
				Application.LoadLevel(1);
				InGameTutorialWindow tutPop = new InGameTutorialWindow();
				tutPop.showTapNext = false;
				return tutPop;
			}
			else
			{
				Application.LoadLevel(1);
			}
		}
		
		// Each slot is 150x300, with 170 units between left edges. The second argument is the
		// boost that blocks this one, so armour1 and armour2 block each other. The magnet is
		// paired with blank, a fresh Boost that nothing here ever marks as used.
		BoostPiece(new Rect(GameController.screenWidth / 2f - 420, GameController.screenHeight / 2f - 145, 150, 300), GameController.main.armour1, GameController.main.armour2, armourTex);
		
		BoostPiece(new Rect(GameController.screenWidth / 2f - 250, GameController.screenHeight / 2f - 145, 150, 300), GameController.main.armour2, GameController.main.armour1, armourTex);
		
		BoostPiece(new Rect(GameController.screenWidth / 2f - 80, GameController.screenHeight / 2f - 145, 150, 300), GameController.main.magnet, blank, magnetTex);
		
		BoostPiece(new Rect(GameController.screenWidth / 2f + 90, GameController.screenHeight / 2f - 145, 150, 300), GameController.main.distance1, GameController.main.distance2, dashTex);
		
		BoostPiece(new Rect(GameController.screenWidth / 2f + 260, GameController.screenHeight / 2f - 145, 150, 300), GameController.main.distance2, GameController.main.distance1, dashTex);

		// Dividing -GUI.matrix.m03 by m00 converts the screen's left edge into scaled GUI
		// coordinates, which pins the counters to that edge. The invisible button shares its rect
		// with the dream box, so tapping the counter opens the customize window.
		if(GUI.Button(new Rect(-20 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), string.Empty, GUIStyle.none))
		{
			return new CustomizeGUIWindow(offset);
		}
		GUI.Box(new Rect(-20 - GUI.matrix.m03 / GUI.matrix.m00, -1 + offset, buttonGS.customStyles[12].fixedWidth, buttonGS.customStyles[12].fixedHeight), GameController.main.totalDreams.ToString(), buttonGS.customStyles[12]);
		GUI.Label(new Rect(365 - GUI.matrix.m03/GUI.matrix.m00, -1 + offset, buttonGS.customStyles[18].fixedWidth, buttonGS.customStyles[18].fixedHeight), string.Empty + GameController.main.totalGems, buttonGS.customStyles[18]);
		return null;
	}
	
	public override bool OnBack(int x, int y)
	{		
		// The button's size comes from style 0, while it is drawn with style 22.
		if(GUI.Button(new Rect(GameController.screenWidth / 2f - 100, GameController.screenHeight / 2f + 135, buttonGS.customStyles[0].fixedWidth, buttonGS.customStyles[0].fixedHeight), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Back"), buttonGS.customStyles[22]))
		{
			return true;
		}
		
		return false;
	}
	
	public override void OnPop()
	{
		GameController.main.SaveGame();
	}
	
	/// <summary>
	/// Draws one slot inside a group at rect. The icon and localized name always appear. A buy or
	/// use control appears only while neither boost is used. If first is used and second is not,
	/// the slot shows Used; if second is used, only the icon and name remain.
	/// </summary>
	private void BoostPiece(Rect rect, GameController.Boost first, GameController.Boost second, Texture2D icon)
	{
		GUI.BeginGroup(rect);
		
		GUI.DrawTexture(new Rect(25, 0, 100, 100), icon);
		GUI.Label(new Rect(5, 110, 140, 40), SmartLocalization.LanguageManager.Instance.GetTextValue(first.name), mainGS.customStyles[3]);
		
		if(!second.used && !first.used)
		{
			if(first.count < 1)
			{
				GUI.Label(new Rect(5, 180, 140, 40), "   " + first.price, mainGS.customStyles[3]);
				GUI.DrawTexture(new Rect(41, 175, 32, 32), coinTex);

				// Disables the buy button when the player cannot afford it. A disabled button
				// cannot be clicked, so the identical test below still holds and re-enables GUI
				// for the controls drawn after it.
				if(GameController.main.totalDreams < first.price)
					GUI.enabled = false;

				if(GUI.Button(new Rect(0f, 210f, 150, 60), SmartLocalization.LanguageManager.Instance.GetTextValue("Word.StorePurchase"),  mainGS.customStyles[1]))
				{
					// Buying spends the price, records a transaction event (price spent, one boost
					// received), activates the boost and counts it as owned.
					GameController.main.totalDreams -= first.price;
					
					DeltaDNA.DDNA.Instance.RecordEvent("transaction", 
					                               new DeltaDNA.EventBuilder().AddParam("productsSpent", new DeltaDNA.ProductBuilder()
					                                                                    .AddVirtualCurrency("Coins", "Basic Currency", first.price))
					                               .AddParam("productsReceived", new DeltaDNA.ProductBuilder().AddItem(first.name, "Boost", 1)));
					
					first.used = true;
					
					
					
					first.count++;
				}

				if(GameController.main.totalDreams < first.price)
					GUI.enabled = true;

			}
			else
			{
				// With at least one owned, the button only activates the boost and leaves count
				// unchanged.
				GUI.Label(new Rect(5, 180, 140, 40),  SmartLocalization.LanguageManager.Instance.GetTextValue("Word.YouOwn") + ": "+first.count, mainGS.customStyles[3]);
				
				if(GUI.Button(new Rect(0, 210, 150, 60), string.Empty, mainGS.customStyles[2]))
				{
					first.used = true;
				}
			}
		}
		else if(!second.used)
		{
			GUI.Label(new Rect(5, 170, 140, 40),  SmartLocalization.LanguageManager.Instance.GetTextValue("Word.Used"), mainGS.customStyles[3]);
		}
		
		GUI.EndGroup();
	}
}
