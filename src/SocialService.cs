/*
 * Connects the game to the Google Play Games social platform and to the Facebook SDK. On start it
 * activates Play Games, signs in again if the saved flag says the player was logged in, and
 * initializes Facebook. Leaderboard and achievement screens sign in first when needed and show a
 * localized error popup if that fails. Share waits for rendering to finish, captures the screen
 * and hands the image to ShareAPI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using static Notification;
using System.Collections.Generic;
using System;

using Facebook.Unity;

public class SocialService : MonoBehaviour
{
    private const string IS_LOGGED_IN = "CS_IS_LOGGED_IN";

    public static SocialService Instance;

    /// <summary>
    /// Maps score milestones to achievement IDs; a score counts only when it equals a key exactly.
    /// </summary>
    private Dictionary<int, string> ACHIEVEMENT_IDS = new Dictionary<int, string>()
    {
        {5, "ACHIEVEMENT_ID_5"},
        {10, "ACHIEVEMENT_ID_10"},
        {25, "ACHIEVEMENT_ID_25"},
        {50, "ACHIEVEMENT_ID_50"},
        {100, "ACHIEVEMENT_ID_100"},
        {200, "ACHIEVEMENT_ID_200"},
        {500, "ACHIEVEMENT_ID_500"}
    };

    void Awake ()
    {
        Init();
    }

    void Start ()
    { 
        PlayGamesPlatform.Activate ();
        CheckLogin();

        InitFacebook();
    }

    private void Init ()
    {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Runs every frame, so while the score equals a milestone the matching achievement is reported
    /// on each frame, and only for an authenticated player.
    /// </summary>
    void Update ()
    {
        if (ACHIEVEMENT_IDS.ContainsKey(ScoreManager.score)) {
            UnlockAchievement(ACHIEVEMENT_IDS[ScoreManager.score]);
        }
    }

    private void CheckLogin ()
    {
        if (IsAlreadyLoggedIn ()) {
            // The sign-in result is ignored here; Login still records whether it worked through
            // SetLoginStatus.
            Login (delegate (bool success) {
            });
        }
    }

    /// <summary>
    /// Calls back with true at once if already authenticated; otherwise it authenticates and stores
    /// the outcome before passing it on.
    /// </summary>
    public static void Login (System.Action<bool> success)
    {
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate ((bool done) =>
            {
                if (done) {
                    SetLoginStatus(true);
                    success(true);
                } else {
                    SetLoginStatus(false);
                    success(false);
                }
            });
        } else {
            success(true);
        }
    }

    public static void UnlockAchievement (string id)
    {
        if (Social.localUser.authenticated) {
            Social.ReportProgress(id, 100, delegate (bool success) {
            });
        }
    }

    public static void SetScore (int score)
    {
        if (Social.localUser.authenticated) {
            // Sends the score to the leaderboard only when signed in; otherwise the score is not
            // reported.
            Social.ReportScore(score, "LEADERBOARD_ID", delegate (bool success) {
            });
        }
    }

    public static void ShowLeaderBoard ()
    {
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        } else {
            Login(delegate (bool success) {
                if (success) {
                    Social.ShowLeaderboardUI();
                } else
                    Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), TYPE.ERROR);
            });
        }
    }

    public static void ShowAchievement ()
    {
        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        } else {
            Login(delegate (bool success) {
                if (success) {
                    Social.ShowAchievementsUI();
                } else
                    Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), TYPE.ERROR);
            });
        }
    }

    public static void LogOut ()
    {
        // The logged-out status is saved, so the next start skips the automatic sign-in.
        SetLoginStatus(false);

        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// The stored value is inverted: 0 means logged in and 1 logged out. GetInt returns 0 for a
    /// missing key, so a first launch counts as logged in and tries to sign in.
    /// </summary>
    private static bool IsAlreadyLoggedIn ()
    {
        return PlayerPrefs.GetInt(IS_LOGGED_IN) == 0 ? true : false;
    }

    private static void SetLoginStatus (bool loggedIn)
    {
        PlayerPrefs.SetInt(IS_LOGGED_IN, loggedIn ? 0 : 1);
    }

    private static bool IsAchievementAlreadyUnlocked (string id)
    {
        return PlayerPrefs.GetInt (id) == 1 ? true : false;
    }
    
    #region FACEBOOK

    /// <summary>
    /// If the SDK is already initialized, only the app activation is logged; otherwise InitCallback
    /// does that after Init finishes.
    /// </summary>
    void InitFacebook ()
    {
        if (!FB.IsInitialized) {
            FB.Init(InitCallback, OnHideUnity);
        } else {
            FB.ActivateApp();
        }
    }

    void InitCallback ()
    {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void OnHideUnity (bool isGameShown)
    {
    }

    public static void ShareOnFacebook (System.Action<bool> success)
    {
        FB.ShareLink(
            new System.Uri("https://share.example/app"),
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)),
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game)),
            new System.Uri("https://images.example/app-icon.png"),
            delegate(IShareResult result) {
                // Success needs the share to be uncancelled and the error null or empty; every
                // other outcome reports false.
                if (!result.Cancelled && (result.Error == null || result.Error == string.Empty)) {
                    success(true);
                } else
                    success(false);
            }
        );
    }

    public static void InviteOnFacebook(System.Action<bool> success)
    {
        FB.Mobile.AppInvite(
            new System.Uri("https://share.example/app"),
            new System.Uri("https://images.example/app-icon.png"),
            delegate(IAppInviteResult result) {
                Debug.Log(result.Cancelled + " " + result.Error);
                if (!result.Cancelled && (result.Error == null || result.Error == string.Empty)) {
                    success(true);
                } else
                    success(false);
            }
        );
    }
    #endregion

     public void Share(string title, string message)
    {
        StartCoroutine(Sharing(title, message));
    }

    IEnumerator Sharing(string title, string message)
    {
        // Waits for the end of the frame so the screen is fully rendered before ReadPixels copies
        // it into an RGB texture of the screen's size.
        yield return new WaitForEndOfFrame();
        
        int width = Screen.width;
        int height = Screen.height;
        
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        
        Services.API.ShareAPI.ShareImage(title, message, tex);
    }
}
