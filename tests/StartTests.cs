/*
 * Checks the start screen: saved dreams and gems appear with the menu buttons and Missions, and
 * Escape asks the engine to quit.
 */
using EngineStandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartScreenShowsCountersAndButtonsAndEscapeQuits()
	{
		Play.Start("int TotalDreams=1234", "int TotalGems=7");
		foreach (string button in new[] { "Store", "Extras", "Awards", "Leaderboard", "Upgrades" })
			Assert.True(Play.Shows(button), button + " missing:\n" + Play.Screen());
		Assert.True(Play.Shows("1234") && Play.Shows("7"));
		Assert.True(Play.Shows("Missions"));
		Play.Key("Escape");
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}
}
