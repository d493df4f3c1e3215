// Stand-in for the Google Play Games plug-in: Activate and its debug switch (the engine's Social
// stand-in does the platform's work), and the types the game's excerpt files name.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Activate() { return instance; }
	}

	public class PlayGamesLocalUser
	{
		public class PlayerStats { }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}
