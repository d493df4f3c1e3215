using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GPGPControllerScript : MonoBehaviour
{

    public enum LeaderBoard
    {
        LONGESTRUN,
        MOSTKILLS,
		MOSTBOSSES
    }
	/// <summary>
	/// Duplicates destroy themselves in Awake, so the first instance stays for the whole session.
	/// </summary>
	public static GPGPControllerScript main; //Main instance is accessed by everyone. Need only one of these at a time!

	// Use this for initialization
	void Start () {
	
	}
	void Awake() {

		if (main == null) {
			main = this;
			// DontDestroyOnLoad keeps this object alive across scene loads so sign-in state and
			// main survive.
			DontDestroyOnLoad(this); //This is important so we don't lose the script on jumping scenes

			// Activate the Google Play Games platform
			if (Application.platform == RuntimePlatform.Android)
			{
				PlayGamesPlatform.DebugLogEnabled = true;
				PlayGamesPlatform.Activate();
			}
			
			Social.localUser.Authenticate(OnAuthenticate);
			
			
		} else {

			Destroy(this.gameObject);			
		}
	}
	
	// Update is called once per frame 
	void Update () {
	
	}


	void OnAuthenticate (bool sucess)
	{
		Debug.Log("Authenticate:"+sucess);
	}

    public void ShowLeaderBoard()
    {
        // Sign-in is asynchronous, so the UI may open before it finishes; this only starts a new
        // attempt when not signed in.
        CheckAuthentication();
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementBoard()
    {
        CheckAuthentication();
        Social.ShowAchievementsUI();
    }

    public void CheckAuthentication()
    {
        if(!Social.localUser.authenticated)
		{
            Social.localUser.Authenticate(OnAuthenticate);
        }
    }




    public void PostHighScore(int score,LeaderBoard board)
    {
        // Each enum value maps to one leaderboard ID; a new enum value needs a case here or its
        // scores are dropped silently.
        switch (board)
        { 
            case LeaderBoard.LONGESTRUN:
                Social.ReportScore(score, CubeSamuraiRUN.leaderboard_longest_run, (bool success) => { } );
                break;
            case LeaderBoard.MOSTBOSSES:
                Social.ReportScore(score, CubeSamuraiRUN.leaderboard_bosses_killed, (bool success) => { });
                break;
            case LeaderBoard.MOSTKILLS:
                Social.ReportScore(score, CubeSamuraiRUN.leaderboard_total_kills, (bool success) => { });
                break;
        }      
    }
}
