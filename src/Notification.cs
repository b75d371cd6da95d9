/*
 * Runs one shared popup and progress-bar overlay, reached through the static Notify. OpenPopUp
 * sets the texts, picks the buttons and icon for a TYPE, stores that TYPE in CURRENT_ACTION and
 * animates the popup in. Submit and ClosePopUp later act on CURRENT_ACTION once the close
 * animation ends. The progress bar shares the canvas and NotificationPanel backdrop with the
 * popup. Animations run as background coroutines from the Action class's FadeTo and ZoomTo, timed
 * with PV waits, and each step's callback fires only after its waits finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq.Expressions;
using System;

public class Notification : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake, and later instances leave it unchanged.
	/// </summary>
	public static Notification Notify;
	public GameObject canvas;

	public enum TYPE
	{
		ERROR,
        SUCCESS,
        RATE,
        REVIVAL,
        ERROR_REVIVAL,
        PAUSE,
        FACEBOOK
	}
   
    /// <summary>
    /// Written only by OpenPopUp, and read by Submit and the no-argument ClosePopUp to choose what
    /// closing does.
    /// </summary>
    public TYPE CURRENT_ACTION;
    
    public Image NotificationPanel;
    public Text UIPopUpTitle;
    public Text UIPopUpDescription;

    public GameObject UIParentPopUp;
    
    public GameObject UIRateImage;    
    public GameObject UIRevivalImage;
    public GameObject UISuccessImage;
    public GameObject UIErrorImage;
    public GameObject UIPAUSEImage;
    public GameObject UIFacebook;

    /// <summary>
    /// Set when Submit accepts a press and cleared in each close callback, so presses during the
    /// close animation are ignored.
    /// </summary>
    bool isClicked;
    /// <summary>
    /// ClosingPopUp plays its first zoom step only while this is true, and clears it at the end.
    /// </summary>
    public bool isOpened = false;

    /// <summary>
    /// Index 0 and 1 form the two-choice pair and index 2 is the single button, with buttonTexts in
    /// the same order, so both need at least three entries.
    /// </summary>
    public GameObject[] buttons;
    public Text[] buttonTexts;

    public GameObject UIParentProgressBar;
    public GameObject UIProgressBarLoading;
    public Text UIProgressBarLoadingText;
    public Image UIProgressBarPanel;
    
    void Awake()
	{		
        if (Notify == null)
            Notify = this;
    }

    public void ShowProgressBar(Action<bool> isShowing)
    {
        StartCoroutine(ShowingProgressBar((bool isShown) => {
            // The bool is passed through unchanged, and ShowingProgressBar always reports true.
            isShowing(isShown ? true : false);
        }));
    }
    
    public void HideProgressBar()
    {
        StartCoroutine(HidingProgressBar());
    }
    
    public void OpenPopUp(string title, string description, TYPE type)
    {
        isOpened = true;
        canvas.SetActive(true);
        // The backdrop fade runs as a separate coroutine, so the texts and buttons below are set
        // at once.
        StartCoroutine(Action.FadeTo(NotificationPanel, 0.9f, 0.2f));

        UIPopUpTitle.text = title;
        UIPopUpDescription.text = description;
        
        // Each case sets all three buttons and all six icons, so no state leaks from the previous
        // popup. A value outside these cases changes none of them, leaves CURRENT_ACTION as it was
        // and plays no show animation.
        switch (type)
        {            
            case TYPE.SUCCESS:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.SUCCESS;

                UISuccessImage.SetActive(true);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
                
            case TYPE.ERROR:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR;
                
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;

            // Looks the same as ERROR, and only the stored CURRENT_ACTION differs, which sends the
            // close to the main menu.
            case TYPE.ERROR_REVIVAL:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR_REVIVAL;
                
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;
            
            // Two-button layout: buttons[0] shows the resume label and buttons[1] shows no.
            case TYPE.REVIVAL:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.REVIVAL;
                
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(true);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;

            // Same two-button layout as REVIVAL, labelled yes and no.
            case TYPE.RATE:
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.RATE;
                
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(true);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(false);
                StartCoroutine(ShowingPopUp());
                break;

            case TYPE.PAUSE:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                // Single button, labelled yes rather than ok.
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                CURRENT_ACTION = TYPE.PAUSE;

                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(true);
                UIFacebook.SetActive(false);
                UIPAUSEImage.transform.localScale = PV.VECTOR_1;
                // PAUSE skips the zoom coroutine and shows at full scale at once.
                ShowPopUpAtOnce();
                break;

            case TYPE.FACEBOOK:
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.FACEBOOK;
                
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIFacebook.SetActive(true);
                StartCoroutine(ShowingPopUp());
                break;
        }
    }
    
    /// <summary>
    /// After the close animation, REVIVAL and ERROR_REVIVAL return to the main menu and PAUSE
    /// restarts gameplay. The other types only clear isClicked.
    /// </summary>
    public void ClosePopUp()
    {
        StartCoroutine(ClosingPopUp((bool isClosed) => {
            isClicked = false;
            if (CURRENT_ACTION == TYPE.REVIVAL || CURRENT_ACTION == TYPE.ERROR_REVIVAL)
            {
                Navigation.Instance.LoadLevel(Navigation.LEVEL.MainMenu);
            }
            else if (CURRENT_ACTION == TYPE.PAUSE)
            {
                // The revive pref and the game-state flags are reset before GamePlay loads.
                PlayerPrefs.SetInt(CONSTANT.KEY_REVIVE, 1);
                GlobalData.isGameOver = false;
                GlobalData.isInGamePlay = true;
                GameOverManager.gameOver = false;
                AnalyticsService.Report("Vanish - Revival Game Play");
                Navigation.Instance.LoadLevel(Navigation.LEVEL.GamePlay);
            }
        }));
    }

    /// <summary>
    /// Closes without acting on CURRENT_ACTION, leaving the follow-up to the caller.
    /// </summary>
    public void ClosePopUp(Action<bool> done)
    {
        StartCoroutine(ClosingPopUp((bool isClosed) => {
            done(isClosed ? true : false);
        }));
    }
    
    public void Submit()
    {
        // Example: a second press during the close waits finds isClicked true and does nothing
        // until that case's callback clears it.
        if (!isClicked)
        {
            isClicked = true;
            switch (CURRENT_ACTION)
            {
                case TYPE.SUCCESS:
                    ClosePopUp((bool isClosed) => {
                        isClicked = false;
                    });
                    break;

                case TYPE.ERROR:
                    ClosePopUp((bool isClosed) => {
                        isClicked = false;
                    });
                    break;

                case TYPE.ERROR_REVIVAL:
                    ClosePopUp((bool isClosed) => {
                        isClicked = false;
                        Navigation.Instance.LoadLevel(Navigation.LEVEL.MainMenu);
                    });
                    break;

                case TYPE.RATE:
                    ClosePopUp((bool isClosed) => {
                        Application.OpenURL(CONSTANT.RATE_URL);
                        isClicked = false;
                        RateApp.isNeedToShow = false;
                    });
                    break;

                case TYPE.REVIVAL:
                    ClosePopUp((bool isClosed) => {
                        // The video ad starts only after the popup has fully closed.
                        AdScheme.Instance.ShowVideoAd(VideoType.REVIVAL_OFFER);
                        isClicked = false;
                    });
                    break;
               
                case TYPE.PAUSE:
                    ClosePopUp((bool isClosed) => {
                        // Unlike the no-argument ClosePopUp, which reloads gameplay for PAUSE,
                        // Submit only clears the pause flag.
                        GlobalData.isInPause = false;
                        isClicked = false;
                    });
                    break;

                case TYPE.FACEBOOK:
                    ClosePopUp((bool isClosed) => {
                        isClicked = false;
                    });
                    break;
            }
        }
    }
    
    /// <summary>
    /// Skips the zoom: the canvas is shown, the backdrop alpha is set directly and the popup is set
    /// to full scale.
    /// </summary>
    void ShowPopUpAtOnce()
	{
        canvas.SetActive(true);
        NotificationPanel.color = Colors.Alpha(NotificationPanel.color, 220f);
        UIParentPopUp.transform.localScale = PV.VECTOR_1;
    }
    
    /// <summary>
    /// The spinner zooms to PV.VECTOR_1_P3 and then to PV.VECTOR_1, one wait each. The text fades
    /// in after that, and the callback fires without waiting for the text fade.
    /// </summary>
    IEnumerator ShowingProgressBar(Action<bool> isShown)
    {                
        canvas.SetActive(true);
        StartCoroutine(Action.FadeTo(NotificationPanel, 0.9f, 0.2f));
        
        UIParentProgressBar.SetActive(true);
        StartCoroutine(Action.FadeTo(UIProgressBarPanel, 1.2f, 0.2f));
        StartCoroutine(Action.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));        
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.ZoomTo(UIProgressBarLoading, PV.VECTOR_1, 0.2f));
        yield return PV.WAIT_FOR_P2;
        
        StartCoroutine(Action.FadeTo(UIProgressBarLoadingText, 1.2f, 0.2f));
        isShown(true);
    }
    
    /// <summary>
    /// The parent is deactivated only after the final wait, so the shrink and fades can play first.
    /// </summary>
    IEnumerator HidingProgressBar()
    {        
        StartCoroutine(Action.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.ZoomTo(UIProgressBarLoading, PV.VECTOR_0, 0.2f));        
        StartCoroutine(Action.FadeTo(UIProgressBarLoadingText, -0.1f, 0.2f));
        StartCoroutine(Action.FadeTo(UIProgressBarPanel, -0.1f, 0.2f));
        yield return PV.WAIT_FOR_P2;
        UIParentProgressBar.SetActive(false);
    }
    
    IEnumerator ShowingPopUp()
    {        
        StartCoroutine(Action.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.ZoomTo(UIParentPopUp, PV.VECTOR_1, 0.2f));
    }
    
    /// <summary>
    /// Every close clears RateApp.isNeedToShow, whatever the type. The first wait happens even when
    /// the popup is not open, so the timing stays the same.
    /// </summary>
    IEnumerator ClosingPopUp(Action<bool> isClosed)
    {           
        RateApp.isNeedToShow = false;
        if (isOpened)
        {
            StartCoroutine(Action.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        }
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.ZoomTo(UIParentPopUp, PV.VECTOR_0, 0.2f));
        StartCoroutine(Action.FadeTo(NotificationPanel, -0.1f, 0.2f));
        yield return PV.WAIT_FOR_P2;
        isOpened = false;        
        // The canvas is hidden before the callback runs, so follow-ups such as a scene load start
        // with the overlay gone.
        canvas.SetActive(false);        
        isClosed(true);
        yield return null;
    }
}
