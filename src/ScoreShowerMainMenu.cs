/*
 * Fills the main menu's last and best score labels from PlayerPrefs and plays the new-best
 * celebration. The labels stay hidden until at least one game has been played, and the celebration
 * runs only while the "showCelebration" key is 1, which ScoreManager.SaveData sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreShowerMainMenu : MonoBehaviour
{

    public static ScoreShowerMainMenu Instance;
    public Text UIGameOverScore, UIGameOverBestScore;
    public GameObject celebrator, badge;

    void Awake ()
    {
        if (Instance == null)
            Instance = this;
    }

    void Start ()
    {
        if (PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED)>0)
            UIElementsSetActive (true);
        else
            UIElementsSetActive (false);
            
        ShowScoreData ();
        
        ShowCelebration();
    }

    void ShowScoreData ()
    {
        // Each label is the localized word, a space, then the stored number: a last score of 42
        // gives the word followed by " 42".
        UIGameOverScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.score)) + " " + PlayerPrefs.GetInt (CONSTANT.KEY_LAST_SCORE);
        UIGameOverBestScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.best_score)) + " " + PlayerPrefs.GetInt (CONSTANT.KEY_HS);
    }

    void UIElementsSetActive (bool b)
    {
        UIGameOverScore.gameObject.SetActive (b);
        UIGameOverBestScore.gameObject.SetActive (b);
    }

    public void ShowCelebration ()
    {
        // Clearing the flag after showing means the celebration plays once per new best, not on
        // every menu load.
        if (PlayerPrefs.HasKey ("showCelebration") && PlayerPrefs.GetInt ("showCelebration") == 1) {
            celebrator.SetActive (true);
            badge.SetActive (true);
            AudioManager.Instance.PlayAudio (AudioType.highScoreSound);
			PlayerPrefs.SetInt ("showCelebration", 0);
        }
    }
}
