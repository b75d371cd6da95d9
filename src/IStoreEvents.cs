/*
 * Connects store events to ads, the player manager and the Notification popups, and starts the
 * store. Start attaches the handlers and then initializes the store if needed. A purchase or
 * restore shows the progress bar when it starts, and the matching finish, cancel or error handler
 * hides it and opens a localized success or error popup. Once the store is ready,
 * OnSoomlaStoreInitialized sets up ads and checks purchase-dependent features.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Linq.Expressions;

public class IStoreEvents : MonoBehaviour 
{
    /// <summary>
    /// Static, so the restore handlers are attached once per process even if several instances run
    /// Start; the other handlers have no such guard.
    /// </summary>
    static bool isRestoreTransactionInitialized = false;

    /// <summary>
    /// Events subscribe
    /// </summary>
	void Start () 
    { 		
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
		StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnMarketPurchaseCancelled +=OnMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;   
        // Handlers are attached before Initialize so that OnSoomlaStoreInitialized is already
        // subscribed if initialization raises the event.
        InitializeRestoreTransactionEvents();
                                             
        if (!SoomlaStore.Initialized)
            SoomlaStore.Initialize(new IStoreCredits());
	}    

    /// <summary>
    /// Subscribe to restore transaction events, only once
    /// </summary>
    public void InitializeRestoreTransactionEvents()
    {
        // The flag is set before subscribing, so a second call, from this or any other instance,
        // adds no duplicate handlers.
        if (!isRestoreTransactionInitialized)
        {
            isRestoreTransactionInitialized = true;
            StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
        }
    }
    
    #region [ Call Back ]
    /// <summary>
    /// Runs once the store is ready, so that the ad check and the player check run after the store
    /// is set up.
    /// </summary>
    private void OnSoomlaStoreInitialized()
    {
        AdService.Instance.Init();
        AdService.CheckToRemoveAd();
        PlayerPurchaseManager.Instance.CheckToShowPlayer();
    }
    
    private void OnItemPurchaseStarted(PurchasableVirtualItem pv)
    {
        // Only the remove-ad item shows the progress bar here, and the empty callback means
        // nothing waits for the bar to appear.
        if (pv.ID == IStoreIDS.REMOVE_AD)
            Notification.Notify.ShowProgressBar((bool isShowing) => {
            });
    }

    private void OnItemPurchased(PurchasableVirtualItem pv, string s)
    {
        // The bar is hidden for every purchased item, including ones whose start showed no bar.
        Notification.Notify.HideProgressBar();

        if (pv.ID == IStoreIDS.REMOVE_AD)
        {
            AdService.CheckToRemoveAd();
            // The ad check runs again here so the new purchase takes effect at once, before the
            // success popup opens.
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.removed_all_ad)), Notification.TYPE.SUCCESS);
        }
    }
    
    void OnRestoreTransactionsStarted()
    {
        Notification.Notify.ShowProgressBar((bool isShowing) => {
        });
    }
    
    private void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        Notification.Notify.HideProgressBar();
        
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), Notification.TYPE.ERROR);
    }

    /// <summary>
    /// The bar shown by OnRestoreTransactionsStarted is hidden in both cases, and success picks the
    /// restored popup or the restore-error popup.
    /// </summary>
    private void OnRestoreTransactionsFinished(bool success)
    {               
        Notification.Notify.HideProgressBar();
        if (success)
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.restored_all_items)), Notification.TYPE.SUCCESS);
        }
        else
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_restore_purchase)), Notification.TYPE.ERROR);
        }
    }

    /// <summary>
    /// The error code is not read, so every store error gives the same popup as a cancelled
    /// purchase.
    /// </summary>
    private void OnUnexpectedStoreError(int error)
    {                   
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), Notification.TYPE.ERROR);
    }
    #endregion
}
