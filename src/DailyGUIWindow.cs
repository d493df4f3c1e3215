/*
 * Runs the daily reward spinner screen, where a free spin, an ad-granted spin or a gem-bought spin
 * picks a prize, plays an icon animation, then grants and shows the prize. Spin chooses the reward
 * before anything is drawn and starts 100 timed WaitX coroutines plus ShowReward on MenuGUI.main.
 * ShowReward waits until all 100 have ticked _SpinCounter, sets the final icon and calls
 * CollectReward, which credits GameController.main and records a DeltaDNA event. DoGUI draws from
 * _Spinning, _Spun and the static SpinAvailable, AdAvailable and ad_Spin flags, and SpinAvailable
 * and FirstSpin are mirrored to PlayerPrefs so they persist between sessions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;


/// <summary>
/// Menu for the daily rewards, including the spin wheel and claim bonus
/// </summary>
public class DailyGUIWindow : BaseGUI
{
	private GUISkin purchaseGS;
	private GUISkin buttonGS;
	private Texture2D magnetTex;
	private Texture2D dashTex;
	private Texture2D armourTex;
    private Texture2D gemTex;
	private Texture2D spinnerTex;
	private Texture2D coinTex;
    /// <summary>
    /// Set by Spin before the animation starts, and replaced by UnlockGear when every gear item is
    /// already unlocked; it stays null until the first spin, so DoGUI reads it only once _Spun is
    /// true.
    /// </summary>
    private DailyReward selectedReward;
	/// <summary>
	/// Becomes true when the first spin finishes and stays true, so the last prize text stays on
	/// screen until the next spin ends.
	/// </summary>
	private bool _Spun = false;
	/// <summary>
	/// Static and mirrored to the "FreeSpinAvailable" PlayerPrefs key as 1 or 0 whenever it is
	/// granted or spent.
	/// </summary>
	public static bool SpinAvailable = false;
	/// <summary>
	/// Goes false once spinnerAdsWatched reaches 5, which hides the ad button in DoGUI.
	/// </summary>
	public static bool AdAvailable = false;
	/// <summary>
	/// Filled by UnlockGear and read by RewardText for ITEM prizes.
	/// </summary>
	private string gearText = "";

	/// <summary>
	/// Counts finished WaitX ticks; ShowReward waits for it to reach 100 and then resets it to 0
	/// for the next spin.
	/// </summary>
	private int _SpinCounter = 0;
	/// <summary>
	/// True from Spin until ShowReward ends; while set, DoGUI hides the status text and spin
	/// buttons, and OnBack hides the back button.
	/// </summary>
	private bool _Spinning = false;
	private Texture2D currentSpinnerImage;
    /// <summary>
    /// Polled by DoUpdate, which clears it and grants one spin through WatchAd.
    /// </summary>
    public static bool ad_Spin = false;

    // User spin options
    List<DailyReward[]> spinnerRewards = new List<DailyReward[]>() {
        // Normal
        new DailyReward[] {
            new DailyReward(DailyType.COINS, 100, 100),
            new DailyReward(DailyType.COINS, 200, 100),
            new DailyReward(DailyType.COINS, 300, 100),
            new DailyReward(DailyType.COINS, 400, 100),
            new DailyReward(DailyType.COINS, 500, 100),
            new DailyReward(DailyType.COINS, 600, 100),
            new DailyReward(DailyType.COINS, 700, 100),
            new DailyReward(DailyType.COINS, 800, 100),
            new DailyReward(DailyType.COINS, 900, 100),
            new DailyReward(DailyType.COINS, 1000, 100),
            new DailyReward(DailyType.BOOST, 0, 100),
            new DailyReward(DailyType.BOOST, 1, 100),
            new DailyReward(DailyType.BOOST, 2, 100),
            new DailyReward(DailyType.BOOST, 3, 100),
            new DailyReward(DailyType.BOOST, 4, 100),
        },

		// Day 5
		new DailyReward[] {
			new DailyReward(DailyType.GEM, 1, 100),
		},
		// Day 6
		new DailyReward[] {
			new DailyReward(DailyType.ITEM, 0, 100),
		},
    };

    // Constructor
    public DailyGUIWindow()
    {
        this.mainGS = Resources.Load("Daily") as GUISkin;
		this.buttonGS = Resources.Load("SharedButtons") as GUISkin;
		this.purchaseGS = Resources.Load("Purchase") as GUISkin;

		this.magnetTex = Resources.Load("Upgrades/magnet_rangeV3") as Texture2D;
		this.dashTex = Resources.Load("Upgrades/dashV2") as Texture2D;
		this.armourTex = Resources.Load("Upgrades/armorV3") as Texture2D;
        this.coinTex = Resources.Load("dream_64x64") as Texture2D;
		this.gemTex = Resources.Load("gem_64x64") as Texture2D;
		this.spinnerTex = Resources.Load("Spinner") as Texture2D;

		// PlayerPrefs.GetInt gives 0 for a key that was never written, so each flag is true only
		// when 1 was stored.
		SpinAvailable = (PlayerPrefs.GetInt("FreeSpinAvailable") == 1 ? true : false);
		FirstSpin = (PlayerPrefs.GetInt("FirstSpin") == 1 ? true : false);
		// Same limit of 5 ads that WatchAd applies, recomputed each time the window is built.
		AdAvailable = (GameController.main.spinnerAdsWatched < 5 ? true : false);

    }

    /// <summary>
    /// Do the spin
    /// </summary>
	public static bool FirstSpin = true;
	public void Spin()
    {
		// The spin is spent and saved before the reward is picked, so the saved flag already reads
		// 0 while the animation runs.
		this._Spinning = true;
		SpinAvailable = false;
		PlayerPrefs.SetInt("FreeSpinAvailable", 0);

        int spinType = Random.Range(0, 100);
		
        // Get Type of Spin
        int listType = 0;
		// Login days 0 to 3 use the normal list, day 4 uses the gem list and day 5 the item list
		// while FirstSpin is true, and any other day leaves listType at 0.
		switch (GameController.main.loginDay)
        {
            // Standard Spin
            case (0):
			case (1):
			case (2):
			case (3):
				listType = 0;
				break;
			// Gem Spin
			case (4):
				if (DailyGUIWindow.FirstSpin == true)
				{
					listType = 1;
				}
				else
				{
					listType = 0;
				}
				break;
			// Item Spin
			case (5):
				if (DailyGUIWindow.FirstSpin == true)
				{
					listType = 2;
				}
				else
				{
					listType = 0;
				}
				break;
        }

		// Cleared after every spin whatever the day, so only one spin made while FirstSpin is true
		// can draw from the gem or item list.
		DailyGUIWindow.FirstSpin = false;
		PlayerPrefs.SetInt("FirstSpin", 0);

        // Decide which reward is chosen
        this.selectedReward = spinnerRewards[listType][Random.Range(0, spinnerRewards[listType].Length)];
		// The prize is picked uniformly from the chosen list. The first five spins also count
		// earlySpins, and the fifth one turns into the item prize when earlyPrize is still 0;
		// setting earlyPrize to 1 makes that override happen once.
		if (GameController.main.earlySpins < 5)
		{
			GameController.main.earlySpins++;
			if (GameController.main.earlySpins == 5 && GameController.main.earlyPrize == 0)
			{
				this.selectedReward = spinnerRewards[2][0];
				GameController.main.earlyPrize = 1;
			}
		}

		this.PlaySpinAnimation();
        
    }

    /// <summary>
    /// Play the visual spin animation
    /// </summary>
    public void PlaySpinAnimation()
    {
        // All 100 coroutines start in the same frame with delays of ln(i) seconds. For example,
        // i=1 fires at 0s, i=10 at about 2.30s and i=100 at about 4.61s. The gap between ticks
        // shrinks from about 0.69s to about 0.01s, so the icon changes faster as the spin goes on.
        for (int i = 1; i <= 100; i++)
        {
            MenuGUI.main.StartCoroutine(this.WaitX(Mathf.Log(i), i));
        }
        // Started together with the ticks; it polls every frame rather than waiting a fixed time,
        // so it finishes right after the last tick.
        MenuGUI.main.StartCoroutine(this.ShowReward());
    }

    /// <summary>
    /// Update the animation based on the current index
    /// </summary>
    public IEnumerator<WaitForSeconds> WaitX(float timeToWait, int i)
    {
        yield return new WaitForSeconds(timeToWait);
        // Each coroutine adds exactly one tick, which is how ShowReward knows all 100 have fired.
        this._SpinCounter++;

        Texture2D tex = null;

		// Cycles through the first entry of each of the three lists by i mod 3, giving coin, gem
		// and armour icons in turn. For example, i=4 gives 4 % 3 = 1, the gem list, so the gem
		// icon.
		switch (this.spinnerRewards[i % this.spinnerRewards.Count][0].type)
		{
			case (DailyType.COINS):
                tex = this.coinTex;
            break;
			case (DailyType.ITEM):
				tex = this.armourTex;
				break;
            case (DailyType.GEM):
                tex = this.gemTex;
            break;
            
		}

		this.currentSpinnerImage = tex;
    }

    /// <summary>
    /// Finish Spin and choose the prize
    /// </summary>
    public IEnumerator<WaitForEndOfFrame> ShowReward()
    {
        // Yields once per frame until the 100th tick; the final icon is set only after the last
        // WaitX has written its own image.
        while(this._SpinCounter < 100)
        {
            yield return new WaitForEndOfFrame();
        }

		// Replaces the last animation frame with the real prize icon, loaded by path; boost values
		// 0 to 4 use the same order as GetCurrentBoost and CollectReward.
		switch (this.selectedReward.type)
		{
			// Coins
			case (DailyType.COINS):
				this.currentSpinnerImage = Resources.Load("dream_64x64") as Texture2D;
				break;

			// Boost
			case (DailyType.BOOST):
				switch (this.selectedReward.value)
				{
					// Armour 1
					case (0):
						this.currentSpinnerImage = Resources.Load("Upgrades/Armor") as Texture2D;
						break;

					// Armour 2
					case (1):
						this.currentSpinnerImage = Resources.Load("Upgrades/ArmorV3") as Texture2D;
						break;

					// Magnet
					case (2):
						this.currentSpinnerImage = Resources.Load("Upgrades/magnet_rangeV3") as Texture2D;
						break;

					// Distance 1
					case (3):
						this.currentSpinnerImage = Resources.Load("Upgrades/dash") as Texture2D;
						break;

					// Distance 2
					case (4):
						this.currentSpinnerImage = Resources.Load("Upgrades/dashV2") as Texture2D;
						break;
				}
				break;
			// Gems
			case (DailyType.GEM):
				this.currentSpinnerImage = Resources.Load("gem_64x64") as Texture2D;
				break;

			// Gear
			case (DailyType.ITEM):
				this.currentSpinnerImage = Resources.Load("box_mystery3_flip") as Texture2D;
				break;
		}

        // Resetting the counter lets the next spin wait for a fresh 100 ticks, _Spun shows the
        // result text, and clearing _Spinning brings back the buttons and back button before the
        // prize is credited below.
        this._SpinCounter = 0;
		this._Spun = true;
		this._Spinning = false;

        // User won
        this.CollectReward();
    }

    // Update Function
    public override void DoUpdate()
    {
        // Takes the ad reward only when no spin is waiting or running; clearing ad_Spin first
        // means one raised flag grants exactly one spin.
        if(!SpinAvailable && !_Spinning && ad_Spin == true)
        {
            ad_Spin = false;
            this.WatchAd();
        }

    }

    /// <summary>
    /// Do the GUI Window
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override BaseGUI DoGUI(int x = 0, int y = 0)
    {

        // Dividing the matrix x translation m03 by its x scale m00 gives the screen's left edge in
        // GUI units, so the dreams counter stays pinned near the left side however the GUI matrix
        // is scaled or shifted.
        GUI.Box(new Rect(-20f - GUI.matrix.m03 / GUI.matrix.m00, -1f, this.mainGS.customStyles[6].fixedWidth, this.mainGS.customStyles[6].fixedHeight), GameController.main.totalDreams.ToString(), this.mainGS.customStyles[6]);
        GUI.Label(new Rect(365 - GUI.matrix.m03 / GUI.matrix.m00, -1f, this.buttonGS.customStyles[18].fixedWidth, this.buttonGS.customStyles[18].fixedHeight), string.Empty + GameController.main.totalGems, this.buttonGS.customStyles[18]);


        this.DoBackground(this.mainGS.customStyles[0], LanguageManager.Instance.GetTextValue("Daily.RewardSpinner"), 0f);

        if (!this._Spinning)
        {
            GUI.Label(new Rect(GameController.screenWidth / 2f - 400f, GameController.screenHeight / 2f - 200f, 800f, 100), LanguageManager.Instance.GetTextValue("Daily.Line1"), this.mainGS.customStyles[2]);
            // With no spin available, the status line is empty while _SpinCounter is non-zero and
            // shows the no-spins text otherwise.
            GUI.Label(new Rect(GameController.screenWidth / 2f - 400f, GameController.screenHeight / 2f - 140f, 800f, 100), (!SpinAvailable ? (_SpinCounter != 0 ? "" : LanguageManager.Instance.GetTextValue("Daily.NoSpinsAvailable")) : LanguageManager.Instance.GetTextValue("Daily.SpinsAvailable") + "!"), this.mainGS.customStyles[3]);
        }

        if (this.currentSpinnerImage != null)
        {
            // The icon holds the current animation frame while spinning and the prize icon
            // afterwards.
            this.DrawIcon(new Rect(GameController.screenWidth / 2f - 60f, GameController.screenHeight / 2f - 90f, 150f, 150f), this.currentSpinnerImage);
        }

        if (_Spun && !_Spinning)
        {
            GUIStyle textStyle = new GUIStyle(this.mainGS.customStyles[4]);
            textStyle.alignment = TextAnchor.UpperCenter;

            // Coins and gems draw their amount to the right of a 64-pixel currency icon, while
            // boosts and gear show centred text across the full width, using a copy of style 4 so
            // the shared skin style is left unchanged.
            if (this.selectedReward.type == DailyType.COINS)
            {

                GUI.Label(new Rect(GameController.screenWidth / 2f, GameController.screenHeight / 2f + 75f, GameController.screenWidth / 2f, 100), RewardText(), this.mainGS.customStyles[4]);
                GUI.DrawTexture(new Rect(GameController.screenWidth / 2f - 73f, GameController.screenHeight / 2f + 75f, 64f, 64f), this.coinTex);

            }
            else if (this.selectedReward.type == DailyType.GEM)
            {

                GUI.Label(new Rect(GameController.screenWidth / 2f, GameController.screenHeight / 2f + 75f, GameController.screenWidth / 2f, 100), RewardText(), this.mainGS.customStyles[4]);
                GUI.DrawTexture(new Rect(GameController.screenWidth / 2f - 73f, GameController.screenHeight / 2f + 75f, 64f, 64f), this.gemTex);


            }
            else
            {

                GUI.Label(new Rect(0, GameController.screenHeight / 2f + 75f, GameController.screenWidth, 100), RewardText(), textStyle);

            }

        }

        // At most one action button appears, in this order of priority: the free spin, then an ad
        // when the placement has content and fewer than 5 ads were watched, then a gem-bought
        // spin.
        if (SpinAvailable && !_Spinning)
        {
            if (GUI.Button(new Rect(GameController.screenWidth / 2f - 375f, GameController.screenHeight / 2f + 125f, this.buttonGS.customStyles[25].fixedWidth, this.buttonGS.customStyles[25].fixedHeight), "SPIN WHEEL", this.buttonGS.customStyles[25]))
            {
                this.Spin();
            }
        }
        else
        {

            if (AdAnalyticsController.spinnerPlacement != null && AdAnalyticsController.spinnerPlacement.IsContentAvailable() && AdAvailable)
            {


                if (!SpinAvailable && !_Spinning)
                {
                    if (GUI.Button(new Rect(GameController.screenWidth / 2f - 375f, GameController.screenHeight / 2f + 125f, this.buttonGS.customStyles[25].fixedWidth, this.buttonGS.customStyles[25].fixedHeight), "WATCH AD", this.buttonGS.customStyles[25]))
                    {
                        AdAnalyticsController.ShowSpinnerPlacement();
                    }
                }

            }
            else if (!SpinAvailable && !_Spinning)
            {
                // A bought spin costs SpinnerSpins + 1 gems, so the first costs 1 and the third
                // costs 3. When the player has too few gems, GUI.enabled greys out the button and
                // the gem icon, and the same test later turns it back on.
                if (GameController.main.totalGems < GameController.main.SpinnerSpins + 1)
                {
                    GUI.enabled = false;
                }

                if (GUI.Button(new Rect(GameController.screenWidth / 2f - 375f, GameController.screenHeight / 2f + 125f, this.buttonGS.customStyles[25].fixedWidth, this.buttonGS.customStyles[25].fixedHeight), "SPIN    " + (GameController.main.SpinnerSpins + 1), this.buttonGS.customStyles[25]))
                {

                    // Takes the gems, logs the transaction with DeltaDNA, then raises the price
                    // for the next purchase and grants a saved free spin that the SPIN WHEEL
                    // button uses on the next frame.
                    GameController.main.totalGems -= GameController.main.SpinnerSpins + 1;

                    var eventBuilder = new DeltaDNA.EventBuilder()
                   .AddParam("productsSpent", new DeltaDNA.ProductBuilder()
                   .AddVirtualCurrency("Gems", "Premium", GameController.main.SpinnerSpins + 1))
                   .AddParam("productsReceived", new DeltaDNA.ProductBuilder()
                   .AddItem("Free Spin", "Spinner Spin", 1));
                    DeltaDNA.DDNA.Instance.RecordEvent("transaction", eventBuilder);

                    GameController.main.SpinnerSpins++;
                    SpinAvailable = true;
                    PlayerPrefs.SetInt("FreeSpinAvailable", (SpinAvailable) ? 1 : 0);

                }

                GUI.DrawTexture(new Rect(GameController.screenWidth / 2f - 225f, GameController.screenHeight / 2f + 151f, 40f, 40f), this.gemTex);

                if (GameController.main.totalGems < GameController.main.SpinnerSpins + 1)
                {
                    GUI.enabled = true;
                }


            }

        }
        
   
        if (_Spinning)
        {
            // The spinner art is drawn last so it sits on top of the icon during the animation.
            GUI.DrawTexture(new Rect(GameController.screenWidth / 2f - 263f, GameController.screenHeight / 2f - 139f, 512f, 256f), this.spinnerTex);
        }
        
        // Returning null requests no other window, so the spinner stays open.
        return null;
    }

    /// <summary>
    /// Handle escape key and back button
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public override bool OnBack(int x = 0, int y = 0)
    {
        // The back button is not drawn while spinning, so the screen cannot be left before
        // ShowReward has credited the prize.
        if (!_Spinning && GUI.Button(new Rect(GameController.screenWidth / 2f + 125f, GameController.screenHeight / 2f + 125f, this.buttonGS.customStyles[22].fixedWidth, this.buttonGS.customStyles[22].fixedHeight), "BACK", this.buttonGS.customStyles[22]))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Save on pop
    /// </summary>
    public override void OnPop()
    {
        // Saves GameController state, including counters changed here such as SpinnerSpins,
        // earlySpins and spinnerAdsWatched.
        GameController.main.SaveGame();
    }

    /// <summary>
    /// Grant a spin after the user watched an ad
    /// </summary>
    public void WatchAd()
    {
        // The fifth ad watched turns AdAvailable off, and every ad grants one saved free spin.
        GameController.main.spinnerAdsWatched++;
        if (GameController.main.spinnerAdsWatched >= 5)
        {
            AdAvailable = false;
        }
        SpinAvailable = true;
        PlayerPrefs.SetInt("FreeSpinAvailable", (SpinAvailable) ? 1 : 0);
    }

    /// <summary>
    /// Get boost based on index
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    private GameController.Boost GetCurrentBoost(int i)
    {
        // Maps boost values 1 to 4 to armour2, magnet, distance1 and distance2; 0 and any other
        // value fall back to armour1.
        if(i == 1)
        {
            return GameController.main.armour2;
        }
        else if(i == 2)
        {
            return GameController.main.magnet;
        }
        else if (i == 3)
        {
            return GameController.main.distance1;
        }
        else if (i == 4)
        {
            return GameController.main.distance2;
        }
        else
        {
            return GameController.main.armour1;
        }
    }
    
    /// <summary>
    /// Get the text based on the reward
    /// </summary>
    /// <returns></returns>
    private string RewardText()
    {
        string text = string.Empty;
        // ITEM uses the gear name chosen by UnlockGear and BOOST uses the boost's name as a
        // localisation key. GEM shows the stored value, which is 5 after the UnlockGear fallback,
        // and coins show the scaled amount.
        if (this.selectedReward.type == DailyType.ITEM)
        {
            text = this.gearText;
        }
        else if(this.selectedReward.type == DailyType.BOOST)
        {
            text = LanguageManager.Instance.GetTextValue(this.GetCurrentBoost(this.selectedReward.value).name);
        }
        else if(this.selectedReward.type == DailyType.GEM)
        {
            text = string.Empty + this.selectedReward.value;
        }
        else
        {
            // Coins scale by lifetimeDreams / 10000 once lifetimeDreams is above 10000. For
            // example, 30000 lifetime dreams and a 400 entry show 3 * 400 = 1200, while 8000
            // lifetime dreams show just 400.
            text = ((GameController.main.lifetimeDreams <= 10000 ? 1 : GameController.main.lifetimeDreams / 10000) * this.selectedReward.value).ToString();
        }
        return text;
    }

    /// <summary>
    /// Give prize to user
    /// </summary>
    private void CollectReward()
    {
        var eventBuilder = new DeltaDNA.EventBuilder();
        switch (this.selectedReward.type)
        {
            case (DailyType.COINS):
            {
				// Uses the same formula as RewardText, so the credited amount matches the number
				// on screen.
				GameController.main.totalDreams += (GameController.main.lifetimeDreams <= 10000 ? 1 : GameController.main.lifetimeDreams / 10000) * this.selectedReward.value;
                eventBuilder.AddParam("virtualCurrencyName", "Coins")
                .AddParam("virtualCurrencyType", "Basic Currency")
                .AddParam("virtualCurrencyAmount", (GameController.main.lifetimeDreams <= 10000 ? 1 : GameController.main.lifetimeDreams / 10000) * this.selectedReward.value);
                DeltaDNA.DDNA.Instance.RecordEvent("spinnerReward", eventBuilder);
                break;
            }
            case (DailyType.GEM):
            {
                // Adds one gem whatever the reward's value; the gem list holds only an entry worth
                // 1.
                GameController.main.totalGems++;
                eventBuilder.AddParam("virtualCurrencyName", "Gems")
                .AddParam("virtualCurrencyType", "Premium Currency")
                .AddParam("virtualCurrencyAmount", 1);
                DeltaDNA.DDNA.Instance.RecordEvent("spinnerReward", eventBuilder);
                break;
            }
            case (DailyType.BOOST):
            {
                eventBuilder.AddParam("itemType", "Boost")
                .AddParam("itemAmount", 1);
                // Boost values 0 to 4 each add one to a boost stock, in the same order as
                // GetCurrentBoost; any other value adds nothing but still records the event.
                switch (this.selectedReward.value)
				{
					case (0):
					{
					   GameController.main.armour1.count++;
                        eventBuilder.AddParam("itemName", "Armor Level 1");
                        break;
					}
					case (1):
					{
					    GameController.main.armour2.count++;
                        eventBuilder.AddParam("itemName", "Armor Level 2");
                        break;
					}
					case (2):
					{
					    GameController.main.magnet.count++;
                        eventBuilder.AddParam("itemName", "Coin Magnet");
                        break;
					}
					case (3):
					{
					    GameController.main.distance1.count++;
                        eventBuilder.AddParam("itemName", "Distance Boost Level 1");
                        break;
					}
					case (4):
					{
					    GameController.main.distance2.count++;
                        eventBuilder.AddParam("itemName", "Distance Boost Level 2");
                        break;
					}

				}
                DeltaDNA.DDNA.Instance.RecordEvent("spinnerReward", eventBuilder);
                break;
            }
            case (DailyType.ITEM):
            {
                // Gear records its own DeltaDNA event inside UnlockGear, because that is where the
                // item, or the gem fallback, is chosen.
                UnlockGear();
                break;
            }
		}
    }

    /// <summary>
    /// Draw a generic reward icon
    /// </summary>
    /// <param name="area"></param>
    private void DrawIcon(Rect area)
    {
		// Draws the coin texture in the given area.
		GUI.DrawTexture(area, this.coinTex);
    }

    /// <summary>
    /// Draw a specific reward icon
    /// </summary>
    /// <param name="area"></param>
    /// <param name="tex"></param>
    private void DrawIcon(Rect area, Texture2D tex)
    {
        GUI.DrawTexture(area, tex);
    }

    /// <summary>
    /// Find a random item to unlock
    /// </summary>
	public void UnlockGear()
	{
		// The candidate pool is a fixed set of ten gear entries; only those still locked are kept,
		// so a gear prize never repeats an item the player already owns.
		List<CustomizeController.CustomizeObject> list = new List<CustomizeController.CustomizeObject>();
		if (!CustomizeController.main.hats[11].unlocked)
		{
			list.Add(CustomizeController.main.hats[11]);
		}
		if (!CustomizeController.main.hats[12].unlocked)
		{
			list.Add(CustomizeController.main.hats[12]);
		}
		if (!CustomizeController.main.armings[11].unlocked)
		{
			list.Add(CustomizeController.main.armings[11]);
		}
		if (!CustomizeController.main.armings[13].unlocked)
		{
			list.Add(CustomizeController.main.armings[13]);
		}
		if (!CustomizeController.main.swords[13].unlocked)
		{
			list.Add(CustomizeController.main.swords[13]);
		}
		if (!CustomizeController.main.swords[14].unlocked)
		{
			list.Add(CustomizeController.main.swords[14]);
		}
		if (!CustomizeController.main.leggings[11].unlocked)
		{
			list.Add(CustomizeController.main.leggings[11]);
		}
		if (!CustomizeController.main.leggings[12].unlocked)
		{
			list.Add(CustomizeController.main.leggings[12]);
		}
		if (!CustomizeController.main.skins[0].skins[6].unlocked)
		{
			list.Add(CustomizeController.main.skins[0].skins[6]);
		}
		if (!CustomizeController.main.skins[1].skins[6].unlocked)
		{
			list.Add(CustomizeController.main.skins[1].skins[6]);
		}
		if (list.Count > 0)
		{
			// Picks one remaining item uniformly, unlocks it, and builds the text RewardText
			// shows, prefixed by character type: model 0 gives the cube prefix and any other model
			// the sphere prefix.
			int index = Random.Range(0, list.Count);
			list[index].unlocked = true;
			this.gearText = (list[index].model != 0 ? "SPHERE AXEMAN: " : "CUBE SAMURAI: ") + LanguageManager.Instance.GetTextValue(list[index].name);
			var eventGear = new DeltaDNA.EventBuilder()
			.AddParam("itemType", "Item")
			.AddParam("itemName", list[index].name)
			.AddParam("itemAmount", 1);
			DeltaDNA.DDNA.Instance.RecordEvent("spinnerReward", eventGear);
		}
		else
		{
		    // With all ten items owned, the prize turns into 5 gems. Replacing selectedReward
		    // makes DoGUI draw the gem layout and RewardText show 5 instead of the empty gear
		    // text.
		    this.selectedReward = new DailyReward(DailyType.GEM, 5, 0f);
			GameController.main.totalGems += 5;
			var eventGems = new DeltaDNA.EventBuilder()
				.AddParam("virtualCurrencyName", "Gems")
				.AddParam("virtualCurrencyType", "Premium Currency")
				.AddParam("virtualCurrencyAmount", 5)
				.AddParam("option", "Already Won All Items");
			DeltaDNA.DDNA.Instance.RecordEvent("spinnerReward", eventGems);
		}
		
	}
}
