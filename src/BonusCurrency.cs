/*
 * Runs the bonus-currency screen as a singleton that survives scene loads. It picks which
 * incentive icon to show, pays out 25 units of virtual currency with button, particle and sound
 * feedback, and dims the Facebook buttons whose actions are recorded. All progress is kept in
 * PlayerPrefs, including the daily-offer timestamp and the first-bonus flag.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;

public class BonusCurrency : MonoBehaviour {
	
	public const string FB_LIKED = "FB_LIKED";
	public const string FB_INVITED = "FB_INVITED";
	public const string FB_SHARED = "FB_SHARED";
	public const string DAILY_OFFER_TIME = "DAILY_OFFER_TIME";
	public static BonusCurrency Instance;
	public static bool isNeedToShow;
	
	public GameObject watchAdButton;
	public GameObject successButton;
	public GameObject successButton80;
	public GameObject freeButton;
	public GameObject likeButton;
	public GameObject shareButton;
	public GameObject inviteButton;
	public GameObject characterUnlockSuccess;
	public GameObject unlockCharacterButton;
	
	public Image characterImage;
	
	public ParticleSystem characterUnclockSuccesParticle;
	public ParticleSystem successParticle;
	public ParticleSystem successParticle80;
	
	private bool isOpenedFBOptions;
	
	public static int FIRST_TIME_INCENTIVE_OFFER;

	/// <summary>
	/// A later copy destroys its own GameObject, so Instance stays on the first one.
	/// </summary>
	private void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (Instance != this) {
			Destroy (gameObject);
		}

	}

	private void Start () {
		CheckFBStatus ();
	}

	public void ShowFreeIcon () {
		freeButton.SetActive (true);
		watchAdButton.SetActive (false);
		successButton.SetActive (false);
		successButton80.SetActive (false);
	}

	/// <summary>
	/// Everything is hidden first. The free icon appears if the daily offer is due or the first
	/// bonus is pending, and a ready video then replaces it once more than 3 games have been
	/// played. Example: 4 games played with a video available leaves only the watch-ad icon.
	/// </summary>
	public void ShowIncentiveIcons () {

		int game		=	PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED);
		HideIncentiveIcons ();

		if (CheckToShowDailyOffer ()) {
			ShowFreeIcon ();
		}
		else if (IsBonusFirstTime ()) {
			ShowFreeIcon ();
		}
		if (AdService.IsVideoAvailable () && game > 3) {
			watchAdButton.SetActive (true);
			successButton.SetActive (false);
			freeButton.SetActive (false);
			successButton80.SetActive (false);
		}
	}

	public void HideIncentiveIcons () {
		successButton.SetActive (false);
		watchAdButton.SetActive (false);
		freeButton.SetActive (false);
		successButton80.SetActive (false);
	}

	/// <summary>
	/// Both branches grant 25 units and differ only in which success button appears. Writing 1 to
	/// IsBonusFirstTime means the first branch runs once per install.
	/// </summary>
	public void ShowCelebration () {

		if (IsBonusFirstTime ()) {
			PlayerPrefs.SetInt ("IsBonusFirstTime", 1);
			successButton80.SetActive (true);
			successButton.SetActive (false);
			successParticle80.Stop ();
			successParticle80.Play ();
			IStore.Give (IStoreIDS.VIRTUAL_CURRENCY, 25);
		}
		else {			
			IStore.Give (IStoreIDS.VIRTUAL_CURRENCY, 25);
			successButton.SetActive (true);
			successButton80.SetActive (false);
			successParticle80.Stop ();
			successParticle80.Play ();
		}
		watchAdButton.SetActive (false);
		freeButton.SetActive (false);

		

		successParticle.Stop ();
		successParticle.Play ();
				
		AudioManager.Instance.PlayAudio (AudioType.bonusSound);

		isNeedToShow = false;

	}
	
	/// <summary>
	/// Stores 1 or 0. IsAlreadyDone treats any other value, including an unset key, as not done.
	/// </summary>
	public void SetStatus(bool done, string key) {
		PlayerPrefs.SetInt(key, done ? 1 : 0);
	}

	public void CheckFBStatus(){
		if (IsAlreadyDone (FB_LIKED)) {
			DisableButton (likeButton);
		}
		if (IsAlreadyDone (FB_INVITED)) {
			DisableButton (inviteButton);
		}
		if (IsAlreadyDone (FB_SHARED)) {
			DisableButton (shareButton);
		}
	}

	/// <summary>
	/// The object must carry a PlayerInfo whose itemImage has an Image, and the object's name is
	/// passed to IStore.Buy as the item id.
	/// </summary>
	public void UnlockCharacter (GameObject character) {
		unlockCharacterButton.SetActive (false);
		characterUnlockSuccess.SetActive (true);
		AudioManager.Instance.PlayAudio (AudioType.bonusSound);
		characterUnclockSuccesParticle.Stop ();
		characterUnclockSuccesParticle.Play ();
		characterImage.sprite = character.GetComponent<PlayerInfo> ().itemImage.GetComponent<Image> ().sprite;
		IStore.Buy (character.name); // use soomla to buy character which will give the character
		GlobalData.lastUnlockedPlayerInfo = character.GetComponent<PlayerInfo> ();
	}

	public static bool IsAlreadyDone(string key) {
		return PlayerPrefs.GetInt(key) == 1 ? true : false;
	}

	void DisableButton (GameObject button) {
		button.transform.Find ("Image").gameObject.GetComponent<Image> ().color = Colors.Alpha (button.transform.Find ("Image").gameObject.GetComponent<Image> ().color,100f);
	}

	/// <summary>
	/// Each call flips between opening and closing the three buttons, and it must be run through
	/// StartCoroutine.
	/// </summary>
	public IEnumerator ToggleFBOption () {
		if (!isOpenedFBOptions) {
			isOpenedFBOptions = true;
			likeButton.SetActive (true);
			shareButton.SetActive (true);
			inviteButton.SetActive (true);
			
			StartCoroutine (Action.Move (likeButton, new Vector2 (-16, 98), 0.2f));
			StartCoroutine (Action.Move (shareButton, new Vector2 (62, 87), 0.2f));
			StartCoroutine (Action.Move (inviteButton, new Vector2 (95, 15), 0.2f));
			
		} else {
			isOpenedFBOptions = false;

			StartCoroutine (Action.Move (likeButton, Vector2.zero, 0.2f));
			StartCoroutine (Action.Move (shareButton, Vector2.zero, 0.2f));
			StartCoroutine (Action.Move (inviteButton, Vector2.zero, 0.2f));
			
			// Waiting before deactivating keeps the buttons visible while they slide back to zero.
			yield return PV.WAIT_FOR_P2;
			likeButton.SetActive (false);
			shareButton.SetActive (false);
			inviteButton.SetActive (false);
		}
	}

	/// <summary>
	/// The first call only stores the current time and returns false. Later calls return true once
	/// 6 or more hours have passed since the stored time. Example: stored at 10:15 and checked at
	/// 16:15 gives 6.0 hours, so true.
	/// </summary>
	public static bool CheckToShowDailyOffer () {
		string timeString 	= 	PlayerPrefs.GetString (DAILY_OFFER_TIME);
		if (timeString == string.Empty) {
			SaveCurrentTime (DAILY_OFFER_TIME);
		}
		else {
			DateTime lastOfferTime 	=	GetTime (timeString);
			DateTime currentTime	=	DateTime.Now;
			TimeSpan differenceInTime	=	currentTime - lastOfferTime;
			double hour	=	differenceInTime.TotalHours;
			if (hour >= 6) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Expects the six underscore-separated parts that SaveCurrentTime writes; fewer parts or a
	/// part that is not a number makes this throw.
	/// </summary>
	private static DateTime GetTime (string timeString) {
		string[] times = timeString.Split ('_');
		return new DateTime (int.Parse (times[0]), int.Parse (times [1]),int.Parse (times [2]),int.Parse (times [3]),int.Parse (times [4]),int.Parse (times [5]));
	}

	public static void SaveCurrentTime (string key) {
		string timeString = DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second;
		PlayerPrefs.SetString (key,timeString);
	}

	/// <summary>
	/// An unset key reads as 0, so this is true from the fourth game until ShowCelebration writes
	/// 1.
	/// </summary>
	public static bool IsBonusFirstTime () {
		int game	=	PlayerPrefs.GetInt (CONSTANT.KEY_GAME_PLAYED);
		if ((PlayerPrefs.GetInt ("IsBonusFirstTime") == 0) && (game > 2)) {
			return true;
		}
		return false;
	}
}
