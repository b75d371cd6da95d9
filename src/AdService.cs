/*
 * Routes ad requests through static methods. ShowVideoAd turns the video's result into a Manage
 * reward or a localized error pop-up, choosing the pop-up type by whether the video was for
 * revival. The interstitial is created anew before each show, and it is skipped or destroyed once
 * the remove-ad item is owned.
 */
using UnityEngine;
using Ads;

/// <summary>
/// Shows the rewarded video and the interstitial; a finished video revives or gives the bonus.
/// </summary>
public class AdService : MonoBehaviour
{
	public static AdService Instance;
	/// <summary>
	/// Shared by ShowInterstitialAd and CheckToRemoveAd. It stays null until Init or a first show.
	/// </summary>
	public static Interstitial interstitial;

	void Awake ()
	{
		if (Instance == null)
			Instance = this;
	}

	public void Init ()
	{
		interstitial = new Interstitial ();
	}

	public static bool IsVideoAvailable ()
	{
		return RewardedVideo.IsReady ();
	}

	public static void ShowVideoAd (VideoType type)
	{
		RewardedVideo.Show ((ShowResult result) => {
			bool revival = type == VideoType.REVIVAL_OFFER;
			if (result == ShowResult.Finished) {
				if (revival)
					Manage.Instance.DoRevive ();
				else
					Manage.Instance.DoIncentiveBonus ();
			} else if (result == ShowResult.Skipped) {
				// A skipped revival video gives ERROR_REVIVAL, while a skipped bonus video gives
				// plain ERROR.
				if (revival)
					Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.video_stopped_by_user)), Notification.TYPE.ERROR_REVIVAL);
				else
					Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.video_stopped_by_user_in_incentive_bonus)), Notification.TYPE.ERROR);
			} else {
				// Any other result, such as Failed, is shown as a network problem.
				Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.oops)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.there_was_a_problem_connection_to_the_network)), revival ? Notification.TYPE.ERROR_REVIVAL : Notification.TYPE.ERROR);
			}
		});
	}

	public static void ShowInterstitialAd ()
	{
		if (IStore.IsPurchased (IStoreIDS.REMOVE_AD))
			return;
		interstitial = new Interstitial ();
		interstitial.Show ();
	}

	/// <summary>
	/// Once the remove-ad item is owned, hides its button on the purchase page and drops the
	/// interstitial.
	/// </summary>
	public static void CheckToRemoveAd ()
	{
		if (!IStore.IsPurchased (IStoreIDS.REMOVE_AD))
			return;
		if (PurchasePage.Instance != null)
			PurchasePage.Instance.removeADButton.SetActive (false);
		if (interstitial != null)
			interstitial.Destroy ();
	}
}
