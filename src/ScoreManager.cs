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
        // On a revive the run resumes from the score and stars saved by SaveData, instead of
        // starting from zero.
        if (PlayerPrefs.GetInt("isRevived") == 1)
        {
            score = GetLastScore();
            star = GetLastStar();
        }
    }

    void Start ()
    {
        // Seeds the key so SaveData always compares against a stored value; an absent key also
        // reads as 0.
        if (!PlayerPrefs.HasKey("HighScore"))
            PlayerPrefs.SetInt("HighScore",0);
    }

	/// <summary>
	/// Ignored once the game is over, so points cannot be gained after death.
	/// </summary>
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
			// Each star is also added to the store balance "vc" that pays for characters, so the
			// run total and the wallet grow together.
			IStore.Give("vc", 1);
			SceneManager.Instance.UpdateStar ();
        }
    }

	public void SaveData ()
	{
		// Read before any write so the comparison uses the best score as it was before this run.
		int h = PlayerPrefs.GetInt ("HighScore");
        SaveLastScore();
        SaveLastStar();

        if (score > h) {
			PlayerPrefs.SetInt ("HighScore", score);
			SocialService.SetScore (PlayerPrefs.GetInt ("HighScore"));
			
			
			// The celebration is only flagged once at least one game has been counted, so the very
			// first run raises no banner.
			if (PlayerPrefs.GetInt ("gamePlayed") > 0)
				PlayerPrefs.SetInt ("showCelebration", 1);
		}
	}

    public static void SaveLastScore ()
    {
        PlayerPrefs.SetInt ("lastScore", score);
    }

    public static int GetLastScore ()
    {
        return PlayerPrefs.GetInt ("lastScore");
    }

    public static void SaveLastStar ()
    {
        PlayerPrefs.SetInt ("lastStar", star);
    }

    public static int GetLastStar ()
    {
        return PlayerPrefs.GetInt ("lastStar");
    }
}
