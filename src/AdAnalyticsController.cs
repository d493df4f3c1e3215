using UnityEngine;
using Ads;

/// <summary>
/// Creates and requests the coins, spinner and revive ad placements and lives across scenes. When an
/// ad completes it counts the watch, raises the flag the waiting window polls (crediting the free
/// dreams for the coins ad) and requests new content.
/// </summary>
public class AdAnalyticsController : MonoBehaviour, IAdListener
{
	public static AdAnalyticsController main;
	public static AdPlacement coinsPlacement;
	public static AdPlacement spinnerPlacement;
	public static AdPlacement revivePlacement;

	/// <summary>The dreams FreeDreamsGUIWindow announces for one coins ad.</summary>
	public int coinsReward = 100;

	void Awake()
	{
		if (main == null)
		{
			main = this;
			DontDestroyOnLoad(gameObject);
			coinsPlacement = new AdPlacement("coins", this);
			spinnerPlacement = new AdPlacement("spinner", this);
			revivePlacement = new AdPlacement("revive", this);
			coinsPlacement.RequestContent();
			spinnerPlacement.RequestContent();
			revivePlacement.RequestContent();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public static void ShowCoinsPlacement() { coinsPlacement.Show(); }
	public static void ShowSpinnerPlacement() { spinnerPlacement.Show(); }
	public static void ShowRevivePlacement() { revivePlacement.Show(); }

	public void OnAdCompleted(AdPlacement placement)
	{
		GameController.main.adWatchCount++;
		if (placement == coinsPlacement)
		{
			GameController.main.totalDreams += coinsReward;
			FreeDreamsGUIWindow.ad_Coins = true;
		}
		else if (placement == spinnerPlacement)
		{
			DailyGUIWindow.ad_Spin = true;
		}
		else if (placement == revivePlacement)
		{
			ReviveGUIWindow.ad_Revive = true;
		}
		placement.RequestContent();
	}
}
