/*
 * Controls game flow between rounds. Start resets to the main-menu state, DoGameOver sends the
 * player to the menu or to a full-screen ad, and any change in virtual currency balance asks
 * PlayerPurchaseManager to refresh. Every instance subscribes to StoreEvents in Awake and
 * unsubscribes in OnDestroy, though only the first one is kept in Instance.
 */
using System.Collections.Generic;

using Soomla.Store;

using UnityEngine;

public class Manage : MonoBehaviour {

	private void OnCurrencyBalanceChanged (VirtualCurrency vc, int balance, int amountAdded) {

		if (PlayerPurchaseManager.Instance != null) {
			PlayerPurchaseManager.Instance.CheckToShowPlayer ();
		}
	}

	public static Manage Instance;

	public GameObject activePlayer;

	public List<GameObject> listActives; //List of all active character objects.

	private void Awake()
	{
		if (Instance == null)
		{

			Instance = this;
		}

		StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
	}

	private void Start () {
		DoReset ();
	}

	/// <summary>
	/// isGameOver is set before the check, so the ad branch runs whenever the games-played count
	/// differs from the review threshold and .removead is not purchased. In every other case the
	/// menu loads.
	/// </summary>
	public void DoGameOver () {
		
		AnalyticsService.Report ("Vanish - Game Over");
		GlobalData.isInGamePlay = false;
		GlobalData.isGameOver = true;
		
		PlayerPrefs.SetInt (CONSTANT.KEY_REVIVE, 0);
		int game		=	PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED);
		
		if (game == RateApp.minGamePlayForReview) {
			Navigation.Instance.LoadLevel (Navigation.LEVEL.MainMenu);
		}
		else if (GlobalData.isGameOver && !IStore.IsPurchased (".removead") && game != RateApp.minGamePlayForReview) {
			AdScheme.Instance.ShowFullScreenAdIfAppropriate ();
		}
		else {
			Navigation.Instance.LoadLevel (Navigation.LEVEL.MainMenu);
		}
	}

	public void DoIncentiveBonus () {
		BonusCurrency.Instance.ShowCelebration ();
	}

	public void DoRevive () {

		Notification.Notify.HideProgressBar ();
		Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName<string> (()=> Messages.resume_game)), Localize.Instance.GetTextValue (Localize.GetMemberName<string> (()=> Messages.paused)), Notification.TYPE.PAUSE);
		// Resume Game
	}

	public void DoReset () {
		AnalyticsService.Report ("Vanish - Main Menu");
		
		RateApp.CheckForReviewApp ();
		int game		=	PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED);
	

		// Check for interstitial Ad
		if ((GlobalData.isGameOver) && (!IStore.IsPurchased (".removead")) && game != RateApp.minGamePlayForReview) {
			// The flag is cleared before the ad is shown, so one set flag gives at most one
			// interstitial.
			if (PlayerPrefs.GetInt (CONSTANT.KEY_INTERSTITIAL) == 1) {
				PlayerPrefs.SetInt (CONSTANT.KEY_INTERSTITIAL,0);
				AdService.ShowInterstitialAd ();
			}
		}

		if (Application.loadedLevel == 0) {
			BonusCurrency.Instance.ShowIncentiveIcons ();
			PlayerPurchaseManager.Instance.CheckToShowPlayer ();
		}

		// These reset last, so the ad check above still sees the previous round's game-over state.
		GlobalData.isGameOver	  =	false;
		GlobalData.isInGamePlay	  =	false;	
		

	}

	public static bool IsFirstTime () {
		// Reading the flag also sets it, so only the first call per install returns true.
		if (PlayerPrefs.GetInt ("IsFirstTime") == 0) {
			PlayerPrefs.SetInt ("IsFirstTime", 1);
			return true;
		}
		return false;
	}

	void OnDestroy()
	{

		StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;

	}

}
