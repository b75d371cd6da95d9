/*
 * UI button handlers for menus, purchases, social sharing, ads and sound, each public method meant
 * to be wired to a button's click event. Scene-changing handlers share the static isClickable
 * gate: the first click clears it and starts the load, so later clicks do nothing until a
 * ButtonManager's Start sets it back to true. Facebook reward handlers check BonusCurrency's done
 * flags so each reward is granted at most once. Every handler that launches a game zeroes
 * ScoreManager's score and stars.
 */
using UnityEngine;
using Services.API;
using UnityEngine.UI;
using static Notification;
using Facebook.Unity;

public class ButtonManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every ButtonManager shares one gate; while it is false, all navigation handlers
    /// ignore clicks.
    /// </summary>
    public static bool isClickable = true;
    /// <summary>
    /// Gate for PlaySound only: once a click sound has played it stays false until some
    /// ButtonManager's Start resets it.
    /// </summary>
    public static bool isPlayable = true;

    /// <summary>
    /// Both gates are static and keep their values across scene loads, so they are reset here.
    /// </summary>
    void Start ()
    {
        isClickable = true;
        isPlayable = true;
    }
    
    public void Ad ()
    {
        AdService.ShowVideoAd(VideoType.REVIVAL_OFFER);
    }

    public void Achievements ()
    {
        SocialService.ShowAchievement ();
    }

    public void Back ()
    {
        if (isClickable) {
            isClickable = false;
            Navigation.Instance.LoadLevel (Navigation.LEVEL.MainMenu);
        }
    }

    public void Bonus ()
    {
        AudioManager.Instance.PlayAudio (AudioType.bonusSound);
    }

    public void Facebook ()
    {
        StartCoroutine (BonusCurrency.Instance.ToggleFBOption ());
    }

    public void FreeOffer ()
    {
        Manage.Instance.DoIncentiveBonus ();
        BonusCurrency.SaveCurrentTime(BonusCurrency.DAILY_OFFER_TIME);
    }

    public void InviteOnFB ()
    {
        // Nothing happens once the invite reward is recorded; status, celebration and refresh run
        // only when the Facebook callback reports success.
        if (!BonusCurrency.IsAlreadyDone(BonusCurrency.FB_INVITED)) {
            SocialService.InviteOnFacebook(delegate (bool success) {
                if (success) {
                    BonusCurrency.Instance.SetStatus(true, BonusCurrency.FB_INVITED);
                    BonusCurrency.Instance.ShowCelebration();
                    BonusCurrency.Instance.CheckFBStatus();
                }
            });

        }
    }

    public void Language ()
    {
        if (isClickable) {
            isClickable = false;
            AnalyticsService.Report("Vanish - Language");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.Language);
        }
    }

    public void Leaderboard ()
    {
        SocialService.ShowLeaderBoard ();
    }
    

    public void LikeOnFB ()
    {
        if (!BonusCurrency.IsAlreadyDone(BonusCurrency.FB_LIKED)) {
            Application.OpenURL("https://social.example/vanish-page/");

            // Unlike share and invite, the reward is marked done right after the page opens, with
            // no callback confirming the like.
            BonusCurrency.Instance.SetStatus(true, BonusCurrency.FB_LIKED);
            BonusCurrency.Instance.ShowCelebration();
            BonusCurrency.Instance.CheckFBStatus();
        }
    }

    public void Music ()
    {
        // The click sound plays only when the toggle leaves sound on, so turning sound off is
        // silent.
        AudioManager.Instance.ToggleSound(delegate (bool isSoundOn) {
            if (isSoundOn)
                PlaySound();
        });
    }

    public void MoreGames ()
    {
        if (isClickable) {
            isClickable = false;
            AnalyticsService.Report("Vanish - More Games");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.MoreGames);
        }
    }

    public void Play ()
    {
        if (isClickable) {
            isClickable = false;
            
            // Any exception thrown while destroying the interstitial is swallowed so the game
            // still starts.
            try {
                AdService.interstitial.Destroy ();
            } catch {
            }
            
            // If the high-score celebration is still on screen, its pending flag is cleared so
            // ScoreShowerMainMenu does not show it again on the next menu visit.
            if (ScoreShowerMainMenu.Instance.celebrator.activeInHierarchy)
                PlayerPrefs.SetInt ("showCelebration", 0);

            PlayerPurchaseManager.Instance.GetLastSelectedPlayer ();
            GameOverManager.gameOver = false;
            AnalyticsService.Report("Vanish - Game Play");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.GamePlay);

            // The new run starts at zero, though ScoreManager.Awake restores saved values when the
            // revive flag is 1.
            ScoreManager.score = 0;
            ScoreManager.star = 0;
        }
    }

    public void Purchase ()
    {
        if (isClickable) {
            isClickable = false;
            
            AnalyticsService.Report ("Vanish - Purchase Scene");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.Purchase);
        }
    }

    public void PlaySound ()
    {
        if (isPlayable) {
            isPlayable = false;
            AudioManager.Instance.PlayAudio (AudioType.buttonSound);
        }
    }

    public void PlaySoundNormal ()
    {
        AudioManager.Instance.PlayAudio (AudioType.buttonSound);
    }

    public void PlayWithUnlockedCharecter()
    {
        // Saves the last unlocked character as the selection before loading the game; this path
        // does not check isClickable.
        PlayerPurchaseManager.SelectPlayer (GlobalData.lastUnlockedPlayerInfo);
        Navigation.Instance.LoadLevel (Navigation.LEVEL.GamePlay);
        ScoreManager.score = 0;
        ScoreManager.star = 0;
    }

    public void RemoveAds ()
    {
        IStore.Buy (".removead");
    }

    public void RestorePurchase ()
    {
        IStore.Restore ();
    }

    public void Rate ()
    {
        // Stores 1 under RateApp's review key before the store page opens.
        PlayerPrefs.SetInt (RateApp.REVIEW_KEY, 1);
        
        Application.OpenURL (CONSTANT.RATE_URL);
    }

    public void Share ()
    {
        SocialService.Instance.Share(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game)));
    }

    public void ShareOnFB ()
    {
        if (!BonusCurrency.IsAlreadyDone(BonusCurrency.FB_SHARED)) {
            SocialService.ShareOnFacebook(delegate (bool success) {
                if (success) {
                    BonusCurrency.Instance.SetStatus(true, BonusCurrency.FB_SHARED);
                    BonusCurrency.Instance.ShowCelebration();
                    BonusCurrency.Instance.CheckFBStatus();
                }
            });
        }
    }

    public void Stats ()
    {
        if (isClickable) {
            isClickable = false;
            AnalyticsService.Report("Vanish - Stat");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.Stats);
        }
    }

    public void ShareStats ()
    {
         SocialService.Instance.Share(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game)));
    }

    public void Tutorial ()
    {
        if (isClickable) {
            isClickable = false;
            AnalyticsService.Report ("Vanish - Tutorial Mode");
            Navigation.Instance.LoadLevel (Navigation.LEVEL.Tutorial);
        }
    }

    public void UnlockRandomCharacter()
    {
        PlayerPurchaseManager.Instance.UnlockRandomCharacter();
    }

    public void WatchAd ()
    {
        AdScheme.Instance.ShowVideoAd(VideoType.INCENTIVE_BONUS);
    }

    public void FreeStar(int value)
	{
		// The presence of the "Star" key is a once-only marker: 2000 virtual currency is given the
		// first time, and later calls do nothing until PlayerPrefs are cleared.
		if(!PlayerPrefs.HasKey("Star"))
		{
			IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 2000);
			PlayerPrefs.SetInt("Star", 1);
		}
			
	}
}
