using UnityEngine;

public class AdScheme : MonoBehaviour
{
	public static AdScheme Instance;

	void Awake ()
	{
		if (Instance == null)
			Instance = this;
	}

	public void ShowVideoAd (VideoType type)
	{
		AdService.ShowVideoAd (type);
	}

	/// <summary>
	/// Flags the interstitial for the next main menu, then offers the revival video when one is
	/// ready, else goes back to the main menu.
	/// </summary>
	public void ShowFullScreenAdIfAppropriate ()
	{
		PlayerPrefs.SetInt (CONSTANT.KEY_INTERSTITIAL, 1);
		if (AdService.IsVideoAvailable ())
			Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.game_over)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.resume_game)), Notification.TYPE.REVIVAL);
		else
			Navigation.Instance.LoadLevel (Navigation.LEVEL.MainMenu);
	}
}
