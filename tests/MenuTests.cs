// The main-menu jobs: save and load, language.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static readonly string Today = DateTime.Today.DayOfYear.ToString();

	static string Text(string key) { return LanguageManager.Instance.GetTextValue(key); }

	static bool Saved(string line) { return File.ReadAllLines(Engine.PlayerPrefsPath).Contains(line); }

	// Quits as the engine does (OnApplicationQuit, preferences written) and starts again on the file.
	static void Restart()
	{
		Engine.Quit();
		Play.Start(File.ReadAllLines(Engine.PlayerPrefsPath));
	}

	static void PressTimes(string style, int times)
	{
		for (int i = 0; i < times; i++) Play.Press(style);
	}

	// J2
	[Fact]
	public void ProgressSavedByOneStartIsShownByTheNext()
	{
		Play.Start("int TotalDreams=3000", "int TotalGems=7", "string ShownTutorials=ShopUpgrades", "int 3=1", "int PickedHat=3",
			"int modelItemSelection00=3", "int MissionNum=5", "int lastDailyDay=" + Today, "int MissionLastDayPlayed=" + Today,
			"int AchievementCount0=500", "int AchievementComplete3=1");
		Play.Press("Upgrades");
		Play.Press("Buy");
		Play.Press("Yes");
		Restart();
		Assert.True(Play.Shows("500") && Play.Shows("7"));
		Assert.Equal(1, GameController.main.powerupUpgrades[0].level);
		Assert.True(GameController.main.hatPicked == 3 && CustomizeController.main.hats.FindID(3).unlocked);
		Assert.True(AchievementController.main.achievementList[0].count == 500 && AchievementController.main.achievementList[3].complete);
		Play.Press("button");
		Assert.True(Play.Shows(Text("Mission.SpikeDeathDistance")), Play.Screen());
		Play.NoErrors();
	}

	// J3
	[Fact]
	public void EveryMenuScreenShowsItsEnglishTexts()
	{
		Play.Start("string ShownTutorials=ShopUpgrades");
		Assert.True(Play.Logged("Language: en"));
		foreach (string button in new[] { "Upgrades", "StartAndStore[2]", "SharedButtons[5]", "Extras", "Awards", "button", "Store" })
		{
			Play.Press(button);
			if (button != "Store") Play.Key("Escape");
		}
		foreach (string tab in new[] { "Head", "Arms", "Legs", "Sword", "Outfit", "Hero" })
			Play.Press(tab);
		Assert.False(Play.Logged("No text for key"), string.Join("\n", Engine.Log.Where(e => e.Kind == LogKind.Warning)));
		Play.NoErrors();
	}

	// J3: a French system asks for fr-FR; no French file is shipped, so the English texts stay.
	[Fact]
	public void FrenchSystemAsksForFrenchAndKeepsEnglishWithoutItsFile()
	{
		Engine.SystemLanguage = SystemLanguage.French;
		try { Play.Start(); }
		finally { Engine.SystemLanguage = SystemLanguage.English; }
		Assert.True(Play.Logged("No language file for fr-FR"));
		Assert.True(Play.Shows("Store") && Play.Shows("Upgrades"));
		Assert.False(Play.Logged("No text for key"));
	}
}
