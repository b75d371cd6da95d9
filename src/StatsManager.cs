/*
 * Keeps a single persistent instance that sets up lifetime stats in PlayerPrefs on first launch
 * and shows them on the stats screen. UpdateStats folds one finished game into the games played,
 * total score, average and time spent, and ShowStats formats them for the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsManager : MonoBehaviour
{

	public static StatsManager Instance;
    public Text UIBestScore, UIGamePlayed, UITotalScore,UIAverageScore, UITimeSpent;

    /// <summary>
    /// The first instance survives scene loads, and any later copy is destroyed in Awake.
    /// </summary>
    void Awake()
    {
        if (Instance == null) {
            
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else if (Instance != null) {
			// The kept instance has no labels, so this scene's copy shows the figures before it goes.
			if (UIBestScore != null)
				ShowStats();
			Destroy(gameObject);
		}
    }
    
    void Start ()
	{
		// The "firstTimePlay" key marks that the counters were set to zero; it is written once and
		// not removed here.
		if (!PlayerPrefs.HasKey("firstTimePlay")) {
			PlayerPrefs.SetInt("firstTimePlay", 0);

			PlayerPrefs.SetInt(CONSTANT.KEY_HS, 0);
			PlayerPrefs.SetInt(CONSTANT.KEY_GAME_PLAYED, 0);
			PlayerPrefs.SetInt("totalScore", 0);
			PlayerPrefs.SetInt("averageScore", 0);
			PlayerPrefs.SetFloat("timeSpent", 0);
		}
        if (UIBestScore != null)
            ShowStats();
    }

	public void ShowStats ()
	{
		UIBestScore.text = PlayerPrefs.GetInt (CONSTANT.KEY_HS).ToString ();
		UIGamePlayed.text = PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED).ToString ();
		UITotalScore.text = PlayerPrefs.GetInt ("totalScore").ToString ();
		UIAverageScore.text = PlayerPrefs.GetInt ("averageScore").ToString ();
		int timeSpent = (int)PlayerPrefs.GetFloat ("timeSpent");
		// Only whole seconds are shown: 125.7 stored seconds becomes 125, displayed as "2M 5S".
		int minutes = timeSpent / 60;
		int seconds = timeSpent % 60;
		
		UITimeSpent.text = minutes.ToString () + "M " + seconds.ToString () + "S";
		
	}
	
	public void UpdateStats (int bestScore, int score, float gameTime)
	{
		
		PlayerPrefs.SetInt (CONSTANT.KEY_HS, bestScore);
		// The games-played count goes up before the average is computed, so the divisor is at
		// least 1 while the stored count is not negative. Integer division drops the remainder: a
		// total of 25 over 3 games stores 8.
		PlayerPrefs.SetInt (CONSTANT.KEY_GAME_PLAYED, PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED) + 1);
		PlayerPrefs.SetInt ("totalScore", PlayerPrefs.GetInt ("totalScore") + score);
		PlayerPrefs.SetInt ("averageScore", PlayerPrefs.GetInt ("totalScore") / PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED));
		PlayerPrefs.SetFloat ("timeSpent", PlayerPrefs.GetFloat ("timeSpent") + gameTime);
		PlayerPrefs.SetFloat (CONSTANT.KEY_LAST_GAME_TIME, gameTime);
	}

}
