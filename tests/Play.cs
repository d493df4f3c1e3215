// Starts the game as the host does, on a save file of the test's own, and drives it.
using System.IO;
using System.Linq;
using EngineStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Starts the game (scene 0) on a save holding these PlayerPrefs lines, and runs a few frames.</summary>
	public static void Start(params string[] save)
	{
		Engine.Output = null;
		Engine.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.WriteAllLines(Engine.PlayerPrefsPath, save);
		Scenes.TimeServerUrl = TimeServer.TimeServer.Start();
		Scenes.Start();
		Engine.Frames(3);
	}

	/// <summary>Presses the button with this text or style on the last screen, then runs two frames.</summary>
	public static void Press(string textOrStyle)
	{
		Assert.True(Engine.Press(textOrStyle), "no button " + textOrStyle + " on the screen:\n" + Screen());
		Engine.Frames(2);
	}

	public static void Key(string name)
	{
		Engine.Key(name);
		Engine.Frames(2);
	}

	public static string Screen() { return string.Join("\n", Engine.Screen.Select(c => c.ToString())); }

	public static bool Shows(string text) { return Engine.Screen.Any(c => c.Text == text); }

	public static bool Logged(string text) { return Engine.Log.Any(e => e.Text.Contains(text)); }

	public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
