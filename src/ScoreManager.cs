/*
 * Tracks the current run's score and stars in static fields and persists them in PlayerPrefs. Both
 * counters move only while the game is not over, and each star also gives one unit of virtual
 * currency. SaveData stores the run as the last score and stars; on a new best it also updates the
 * high score, reports it to the leaderboard and raises the flag that ScoreShowerMainMenu reads to
 * celebrate.
 */
using UnityEngine;
using UnityEngine.UI;
using static Notification;
using GooglePlayGames;
using Facebook.Unity;

public class ScoreManager : MonoBehaviour
{

	public static int score;
    public static int star;
    public static int highScore;
    public static int lastScore;

	public static ScoreManager current = null;

	void Awake ()
	{
		if (current == null)
			current = this;
        // When the revive flag is 1 the run continues, so the last saved score and stars replace
        // the zeros that ButtonManager set.
        if (PlayerPrefs.GetInt(CONSTANT.KEY_REVIVE) == 1)
        {
            score = GetLastScore();
            star = GetLastStar();
        }
    }

    void Start ()
    {
        if (!PlayerPrefs.HasKey(CONSTANT.KEY_HS))
            PlayerPrefs.SetInt(CONSTANT.KEY_HS,0);
    }

	public void UpdateScore ()
	{
		if (GameOverManager.gameOver==false) {
			score++;
			SceneManager.Instance.UpdateScore ();
			
		}
	}

    public void UpdateStar ()
    {
        if (GameOverManager.gameOver==false) {
			star++;
			IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 1);
			SceneManager.Instance.UpdateStar ();
        }
    }

	public void SaveData ()
	{
		int previousHighScore = PlayerPrefs.GetInt (CONSTANT.KEY_HS);
        SaveLastScore();
        SaveLastStar();

        if (score > previousHighScore) {
			PlayerPrefs.SetInt (CONSTANT.KEY_HS, score);
			SocialService.SetScore (PlayerPrefs.GetInt (CONSTANT.KEY_HS));
			
			
			// The celebration flag is raised only if at least one game has already been counted.
			if (PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED) > 0)
				PlayerPrefs.SetInt ("showCelebration", 1);
		}
	}

    public static void SaveLastScore ()
    {
        PlayerPrefs.SetInt (CONSTANT.KEY_LAST_SCORE, score);
    }

    public static int GetLastScore ()
    {
        return PlayerPrefs.GetInt (CONSTANT.KEY_LAST_SCORE);
    }

    public static void SaveLastStar ()
    {
        PlayerPrefs.SetInt (CONSTANT.KEY_LAST_STAR, star);
    }

    public static int GetLastStar ()
    {
        return PlayerPrefs.GetInt (CONSTANT.KEY_LAST_STAR);
    }
}
