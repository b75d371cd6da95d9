/*
 * Builds the character shop at scene start by cloning each purchasable prefab under
 * purchaseItemHolder, showing it as owned or locked and highlighting the saved selection. The
 * static players list is what PlayerInfo.DeselectAll walks, and the balance label is refreshed
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PurchasePage : MonoBehaviour
{

	public static PurchasePage Instance;
	public Sprite selectedItemSprite, deselectedItemSprite;
	public Text UIStarBalance;
	public GameObject purchaseItemHolder, removeADButton;
	
	void Awake ()
	{
		if (Instance == null)
			Instance = this;
	}

	public static List<GameObject> players = new List<GameObject> ();
	void Start ()
	{
		AdService.CheckToRemoveAd ();
		
		// The list is static and survives scene reloads, so it is emptied before the cards are
		// rebuilt.
		players.Clear ();
		// Gives one unit of the first character each time the page opens, so the starting
		// character counts as owned.
		IStore.Give (IStoreIDS.CHARACTER_1, 1);

		for (int i = 0; i < PlayerPurchaseManager.Instance.purchasableItems.Length; i++) {
			GameObject item = PlayerPurchaseManager.Instance.purchasableItems [i];
			GameObject go = Instantiate (item);
			// Unity names clones with a "(Clone)" suffix; restoring the prefab name keeps IStore
			// lookups and the KEY_PLAYER match working.
			go.name = item.name;

			go.transform.parent = purchaseItemHolder.transform;
			go.transform.localScale = PV.VECTOR_1;

			players.Add (go);

			SetPlayerStatus (go.GetComponent<PlayerInfo> (), 
				IStore.IsPurchased (go.name) ? true : false);

			if (go.name == PlayerPrefs.GetString (PlayerPurchaseManager.KEY_PLAYER))
				go.GetComponent<PlayerInfo> ().bg.sprite = go.GetComponent<PlayerInfo> ().selectedSprite;
		}
	}

	void Update ()
	{
		UIStarBalance.text = IStore.GetBalance (IStoreIDS.VIRTUAL_CURRENCY).ToString ();
	}

	public static void SetPlayerStatus (PlayerInfo playerInfo, bool isPurchased)
	{
		if (isPurchased) {
			playerInfo.itemImage.SetActive (true);
			playerInfo.price.SetActive (false);
			playerInfo.lockedItemImage.SetActive (false);
		}
			else
		{
			playerInfo.itemImage.SetActive (false);
			playerInfo.price.SetActive (true);
			playerInfo.lockedItemImage.SetActive (true);
		}
	}
}
