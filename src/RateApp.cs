/*
 * Shows a rate prompt at most once, after the stored games-played count reaches
 * minGamePlayForReview.
 */
using UnityEngine;
using System.Linq.Expressions;

public class RateApp : MonoBehaviour
{
    public const string REVIEW_KEY = "reviewKey";
    
    public static int minGamePlayForReview = 20;
    public static bool isNeedToShow = false;

    public static void CheckForReviewApp()
    {        
        // An unset key reads 0, which means not yet asked. Example: 19 games does nothing, and 20
        // or more opens the prompt.
        if (PlayerPrefs.GetInt(REVIEW_KEY) == 0)
        {
            int gamePlayed = PlayerPrefs.GetInt(CONSTANT.KEY_GAME_PLAYED);
            
            if (gamePlayed >= minGamePlayForReview)
            {
                isNeedToShow = true;
                ShowReview();
            }
        }
    }
    
    public static void ShowReview()
    {
        // The key is set before the popup opens, so later checks skip the prompt even if the
        // player never answers.
        PlayerPrefs.SetInt(REVIEW_KEY, 1);
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.rate)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.if_you_like_this_game)), Notification.TYPE.RATE);
    }
}
