// The main-menu jobs: save and load, language, upgrades, boosts and play, customize, bank, free dreams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game on its own save lines through Play.Start, drives it by button text or
/// style, and checks the screen, the game objects and the preferences file; every test ends with
/// Play.NoErrors, which fails on any logged error.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Today's day of the year as text, so a save's lastDailyDay and MissionLastDayPlayed can say
	/// the daily check already ran today.
	/// </summary>
	static readonly string Today = DateTime.Today.DayOfYear.ToString();

	/// <summary>
	/// Reads the text from the loaded language, so assertions follow the shipped texts instead of
	/// copying them.
	/// </summary>
	static string Text(string key) { return LanguageManager.Instance.GetTextValue(key); }

	/// <summary>
	/// Matches a whole line of the preferences file, such as "int TotalDreams=100"; a line that
	/// only contains the text does not count.
	/// </summary>
	static bool Saved(string line) { return File.ReadAllLines(Engine.PlayerPrefsPath).Contains(line); }

	// Quits as the engine does (OnApplicationQuit, preferences written) and starts again on the file.
	static void Restart()
	{
		Engine.Quit();
		// Starting again on the file just written means the checks after a restart see what the
		// save kept.
		Play.Start(File.ReadAllLines(Engine.PlayerPrefsPath));
	}

	/// <summary>
	/// Each press also runs two frames through Play.Press; a count of zero or less presses nothing.
	/// </summary>
	static void PressTimes(string style, int times)
	{
		for (int i = 0; i < times; i++) Play.Press(style);
	}

	// J2
	[Fact]
	public void ProgressSavedByOneStartIsShownByTheNext()
	{
		// Both day keys are today, so the mission number 5 from the save is kept; hat 3 is owned
		// through "int 3=1" and worn through PickedHat.
		Play.Start("int TotalDreams=3000", "int TotalGems=7", "string ShownTutorials=ShopUpgrades", "int 3=1", "int PickedHat=3",
			"int modelItemSelection00=3", "int MissionNum=5", "int lastDailyDay=" + Today, "int MissionLastDayPlayed=" + Today,
			"int AchievementCount0=500", "int AchievementComplete3=1");
		Play.Press("Upgrades");
		Play.Press("Buy");
		Play.Press("Yes");
		// Quitting writes the preferences, so the upgrade bought just before must be on file to be
		// seen after the start.
		Restart();
		// "500" is the 3000 dreams less the upgrade's price, as in the upgrade test below, and "7"
		// the gems from the save.
		Assert.True(Play.Shows("500") && Play.Shows("7"));
		Assert.Equal(1, GameController.main.powerupUpgrades[0].level);
		Assert.True(GameController.main.hatPicked == 3 && CustomizeController.main.hats.FindID(3).unlocked);
		// Count 500 and the complete flag come from AchievementCount0 and AchievementComplete3,
		// read back after the restart.
		Assert.True(AchievementController.main.achievementList[0].count == 500 && AchievementController.main.achievementList[3].complete);
		Play.Press("button");
		// The mission text must match mission 5 kept from the save; on failure the message lists
		// the whole screen.
		Assert.True(Play.Shows(Text("Mission.SpikeDeathDistance")), Play.Screen());
		Play.NoErrors();
	}

	// J3
	[Fact]
	public void EveryMenuScreenShowsItsEnglishTexts()
	{
		Play.Start("string ShownTutorials=ShopUpgrades");
		// The system language is English here, the value the French test restores in its finally
		// block.
		Assert.True(Play.Logged("Language: en"));
		// Each screen is left with Escape except Store, which stays open so the customize tabs
		// below are pressed on it.
		foreach (string button in new[] { "Upgrades", "StartAndStore[2]", "SharedButtons[5]", "Extras", "Awards", "button", "Store" })
		{
			Play.Press(button);
			if (button != "Store") Play.Key("Escape");
		}
		foreach (string tab in new[] { "Head", "Arms", "Legs", "Sword", "Outfit", "Hero" })
			Play.Press(tab);
		// A missing key shows up as a "No text for key" warning; the failure message lists every
		// logged warning so the keys can be found.
		Assert.False(Play.Logged("No text for key"), string.Join("\n", Engine.Log.Where(e => e.Kind == LogKind.Warning)));
		Play.NoErrors();
	}

	// J3: a French system asks for fr-FR; no French file is shipped, so the English texts stay.
	[Fact]
	public void FrenchSystemAsksForFrenchAndKeepsEnglishWithoutItsFile()
	{
		// The language is put back in finally so a failing start cannot leave French for later
		// tests; Play.cs runs the tests one at a time.
		Engine.SystemLanguage = SystemLanguage.French;
		try { Play.Start(); }
		finally { Engine.SystemLanguage = SystemLanguage.English; }
		// fr-FR is asked for and reported missing, yet the English button texts are still drawn
		// and no key goes untranslated.
		Assert.True(Play.Logged("No language file for fr-FR"));
		Assert.True(Play.Shows("Store") && Play.Shows("Upgrades"));
		Assert.False(Play.Logged("No text for key"));
	}

	// J4
	[Fact]
	public void UpgradeBoughtWithDreamsRaisesItsLevelAndTooFewOpenTheShop()
	{
		// With no ShownTutorials the Upgrades screen opens with its tutorial and Buy disabled; the
		// two OK presses close it.
		Play.Start("int TotalDreams=3000");
		Play.Press("Upgrades");
		Assert.True(Play.Shows(Text("Tutorial.Upgrades00")) && !Engine.Screen.First(c => c.Text == "Buy").Enabled);
		PressTimes("OK", 2);
		Play.Press("Buy");
		Play.Press("Yes");
		Assert.Equal(1, GameController.main.powerupUpgrades[0].level);
		// 3000 dreams less the level-one price leave 500, so that price is 2500.
		Assert.True(Play.Shows("500"));
		Play.Press("Buy");
		// A second Buy with 500 dreams left shows the not-enough notice instead of buying.
		Assert.True(Play.Shows(Text("Upgrades.NotEnoughDreams")));
		Play.Press("Yes");
		// Yes on the notice opens the Dreams tab of the shop, and the 500 dreams stay unspent.
		Assert.True(Play.Shows(Text("Tab.Dreams")));
		Assert.Equal(500, GameController.main.totalDreams);
		Play.NoErrors();
	}

	// J4: costs are indexed by the level, so at the last level Buy is gone.
	[Fact]
	public void UpgradeAtLevelFiveOffersNoBuy()
	{
		Play.Start("int TotalDreams=99999", "string ShownTutorials=Upgrades", "int Upgrade0=5");
		Play.Press("Upgrades");
		Assert.False(Play.Shows("Buy"));
		// The level-5 description is shown as current, so Upgrade0 from the save reaches the
		// screen.
		Assert.True(Play.Shows(Text("Word.Current") + ": " + Text("Upgrades.DreamMultDescription5")));
		Play.NoErrors();
	}

	// J5
	[Fact]
	public void BoostBoughtIsEquippedAndDoneSavesAndStartsTheRun()
	{
		Play.Start("int TotalDreams=600");
		Play.Press("StartAndStore[2]");
		Play.Press("Buy");
		Assert.True(GameController.main.armour1.count == 1 && GameController.main.armour1.used);
		// 600 dreams less the boost's 500 (the price in the analytics test) leave the "100" shown.
		Assert.True(Play.Shows(Text("Word.Used")) && Play.Shows("100"));
		Play.Press("Results[1]");
		Assert.Equal("Game", Engine.LoadedSceneName);
		// Done writes the preferences as it starts the run, so the boost and the 100 dreams are on
		// file without a quit.
		Assert.True(Saved("int armour1=1") && Saved("int TotalDreams=100"));
		Play.NoErrors();
	}

	// J5: an owned boost is equipped without paying; equipping one of a pair takes the other's offer away.
	[Fact]
	public void OwnedBoostIsEquippedAndItsPairIsNoLongerOffered()
	{
		Play.Start("int TotalDreams=100", "int armour2=1");
		Play.Press("StartAndStore[2]");
		Assert.True(Play.Shows(Text("Word.YouOwn") + ": 1"));
		// With only 100 dreams the first Buy on the screen is disabled.
		Assert.False(Engine.Screen.First(c => c.Text == "Buy").Enabled);
		Play.Press("Boosts[2]");
		Assert.True(GameController.main.armour2.used);
		Assert.True(Play.Shows(Text("Word.Used")) && Engine.Screen.Count(c => c.Text == "Buy") == 3);
		// Equipping the owned boost spent nothing: the save's 100 dreams remain.
		Assert.Equal(100, GameController.main.totalDreams);
		Play.NoErrors();
	}

	// J6
	[Fact]
	public void GearBoughtWithDreamsAndGemsAndSelectedCompletesASetAndSurvivesARestart()
	{
		// Arms, legs, sword and skin of the set are owned and worn; hat 3 is bought below and
		// completes the set.
		Play.Start("int TotalDreams=1000", "int TotalGems=5", "string ShownTutorials=Shop",
			"int 1003=1", "int 2003=1", "int 3003=1", "int 5003=1", "int PickedArms=1003", "int PickedLegs=2003", "int PickedSword=3003",
			"int PickedSkin=5003", "int modelItemSelection01=1003", "int modelItemSelection02=2003", "int modelItemSelection03=3003",
			"int modelItemSelection04=5003");
		Play.Press("Store");
		Play.Press("Head");
		// Three presses move the Head tab to item 3, whose name the next line checks.
		PressTimes("SharedButtons[2]", 3);
		Assert.True(Play.Shows(Text("Item.3")));
		Play.Press("Buy");
		Play.Press("Window[2]");
		// Window[2] in the window Buy opens equips the hat; the set bonus turns on and
		// cumulativeStyle counts one.
		Assert.True(GameController.main.hatPicked == 3 && GameController.main.setBonusActive && AchievementController.main.cumulativeStyle == 1);
		Play.Press("Outfit");
		PressTimes("SharedButtons[2]", 2);
		Play.Press("Buy");
		Play.Press("Window[2]");
		// Skin 5005 costs all 5 gems and replaces 5003, which breaks the set.
		Assert.True(GameController.main.totalGems == 0 && GameController.main.skinPicked == 5005 && !GameController.main.setBonusActive);
		PressTimes("SharedButtons[1]", 2);
		// Two presses back reach skin 5003 again, and Select wears it.
		Play.Press("Select");
		// The notice is checked after 600 frames; on failure the message lists the screen.
		Engine.Frames(600);
		Assert.True(Play.Shows("Set Bonus Now Active"), Play.Screen());
		Play.Press("Back");
		// Back writes both the reselected skin and the newly owned 5005.
		Assert.True(Saved("int PickedSkin=5003") && Saved("int 5005=1"));
		Restart();
		Assert.True(GameController.main.hatPicked == 3 && GameController.main.skinPicked == 5003 && GameController.main.setBonusActive);
		Assert.True(CustomizeController.main.skins[0].skins.FindID(5005).unlocked);
		Play.NoErrors();
	}

	// J6: leaving from the Hero tab after looking at the other model keeps the outfit that is worn.
	[Fact]
	public void BackFromTheHeroTabKeepsTheWornOutfit()
	{
		Play.Start("string ShownTutorials=Shop", "int 3=1", "int 1003=1", "int 2003=1", "int 3003=1", "int 5003=1",
			"int PickedHat=3", "int PickedArms=1003", "int PickedLegs=2003", "int PickedSword=3003", "int PickedSkin=5003",
			"int modelItemSelection00=3", "int modelItemSelection01=1003", "int modelItemSelection02=2003", "int modelItemSelection03=3003",
			"int modelItemSelection04=5003");
		Play.Press("Store");
		Play.Press("Hero");
		Play.Press("SharedButtons[2]");
		Play.Press("Back");
		// Back saved the picks of the model being worn, not those of the model looked at.
		Assert.True(Saved("int PickedHat=3") && Saved("int PickedSword=3003") && Saved("int PickedSkin=5003"));
		Restart();
		Assert.True(GameController.main.hatPicked == 3 && GameController.main.setBonusActive);
		Play.NoErrors();
	}

	// J6: the run's player swapped to the other model wears the saved picks, that model's skin, and
	// can be swapped back.
	[Fact]
	public void ModelSwappedInTheRunWearsTheSavedPicksAndSwapsBack()
	{
		Play.Start("int 3=1", "int PickedHat=3");
		Play.Press("StartAndStore[2]");
		// Done on the Boosts screen starts the run, where the models are swapped.
		Play.Press("Results[1]");
		CustomizeController customize = CustomizeController.main;
		Assert.NotNull(customize.ChangeModel(1));
		// After the swap the hat hangs from the model's hat placement and the player again has a
		// sword script.
		Assert.True(customize.hatCurrent.transform.parent == customize.hatPlacement.transform && GameController.main.playerControl.swordScript != null);
		// Model 1's main material takes the body texture of that model's first skin.
		Assert.Equal(customize.skins[1].skins[0].skinBody, customize.playerMainSkin[1].mainTexture);
		Assert.NotNull(customize.ChangeModel(0));
		Assert.Equal(0, GameController.main.modelPicked);
		Engine.Frames(2);
		Play.NoErrors();
	}

	// J6: too little currency offers the bank, on the page of the missing currency; the tabs wait
	// while the offer is open.
	[Fact]
	public void TooFewGemsOpenTheBankOnItsGemPage()
	{
		Play.Start("string ShownTutorials=Shop");
		Play.Press("Store");
		Play.Press("Hero");
		Play.Press("SharedButtons[2]");
		Play.Press("Buy");
		// The Dreams tab is pressed while the offer is open; the next line checks the offer is
		// still there.
		Play.Press(Text("Tab.Dreams"));
		Assert.True(Play.Shows(Text("Word.BuyMoreGems")));
		Play.Press("Window[2]");
		// The bank opens on its gem packs, with no coin packs shown.
		Assert.True(Play.Shows(Text("Bank.Gems1")) && !Play.Shows(Text("Bank.Coins1")));
		// Nothing was paid, so model 1 stays locked.
		Assert.False(CustomizeController.main.models[1].unlocked);
		Play.NoErrors();
	}

	// J7
	[Fact]
	public void BankListsThePacksAndATapEndsUnpaid()
	{
		Play.Start("string ShownTutorials=Shop");
		Play.Press("Store");
		// Coin packs 1 to 3 are all listed by their texts.
		Assert.True(Enumerable.Range(1, 3).All(i => Play.Shows(Text("Bank.Coins" + i))));
		Play.Press("Purchase[0]");
		// Billing here never pays, so the tap only logs the unpaid purchase and the totals stay 0.
		Assert.True(Play.Logged("Purchase of coins.pack1 not paid"));
		Assert.True(GameController.main.totalDreams == 0 && GameController.main.totalGems == 0);
		Play.NoErrors();
	}

	// J7: a completed purchase moves the store's balance into the game's totals, once, and saves. The
	// billing stand-in never pays, so the test credits its balance and raises the event by reflection.
	[Fact]
	public void CompletedPurchaseCreditsTheStoreBalanceOnce()
	{
		FieldInfo complete = typeof(Unibiller).GetField("onPurchaseComplete", BindingFlags.NonPublic | BindingFlags.Static);
		complete.SetValue(null, null); // shop screens left open by earlier tests would credit too
		Play.Start("string ShownTutorials=Shop", "int TotalGems=1");
		Play.Press("Store");
		var balances = (Dictionary<string, decimal>)typeof(Unibiller).GetField("balances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		balances["Coins"] = 5000;
		balances["Gems"] = 10;
		((Action<PurchasableItem>)complete.GetValue(null))(Unibiller.AllConsumablePurchasableItems[0]);
		Engine.Frames(2);
		// 5000 coins become dreams, and the save's 1 gem plus the 10 credited make 11.
		Assert.True(GameController.main.totalDreams == 5000 && GameController.main.totalGems == 11);
		// Both store balances are emptied by the move.
		Assert.True(Unibiller.GetCurrencyBalance("Coins") == 0 && Unibiller.GetCurrencyBalance("Gems") == 0);
		Assert.True(Play.Shows("5000") && Saved("int TotalDreams=5000"));
		Play.NoErrors();
	}

	// J7: with billing not ready the bank shows its notice instead of the packs.
	[Fact]
	public void BankShowsNotReadyWhileBillingIsNotInitialised()
	{
		Play.Start("string ShownTutorials=Shop");
		// The flag is cleared after start and before Store opens, so the bank is drawn not ready.
		typeof(Unibiller).GetProperty("Initialised").SetValue(null, false);
		Play.Press("Store");
		Assert.Contains(Engine.Screen, c => c.Text.StartsWith("Shop service not ready"));
		Assert.False(Play.Shows(Text("Bank.Coins1")));
		Play.NoErrors();
	}

	// J8
	[Fact]
	public void WatchingTheAdCreditsOneHundredDreams()
	{
		Play.Start("int TotalDreams=50");
		Play.Press("SharedButtons[5]");
		Play.Press("WATCH AD");
		// 50 dreams plus the ad's 100 make 150, and one ad is counted.
		Assert.True(GameController.main.totalDreams == 150 && GameController.main.adWatchCount == 1);
		Assert.True(Play.Shows(Text("Word.YouEarned") + ": 100") && Play.Shows("150"));
		Assert.True(Saved("int AdWatchCount=1") && Saved("int TotalDreams=150"));
		Play.NoErrors();
	}
}
