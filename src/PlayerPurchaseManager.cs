/*
 * Keeps the purchasable character prefabs and the saved selection, stored by GameObject name under
 * KEY_PLAYER in PlayerPrefs. Selecting a card and unlocking a random character both write that
 * key, and GetLastSelectedPlayer reads it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPurchaseManager : MonoBehaviour {
	public const string KEY_PLAYER = "keyPlayer";
	public static PlayerPurchaseManager Instance;
	public GameObject playerCharacterHolder;
	public GameObject[] purchasableItems;
	private List<int> randomCharacterUniquelist = new List<int> ();


	void Awake ()
	{
		if (Instance == null)
			Instance = this;
	}

	/// <summary>
	/// The unlock button is only switched on here, never off; it needs a balance of at least 100
	/// and at least one unowned character.
	/// </summary>
	public void CheckToShowPlayer ()
	{
		if (IStore.GetBalance ("vc") >= 100 && IsCharactersAvailable ()) {
			BonusCurrency.Instance.unlockCharacterButton.SetActive (true);
		}
	}

	bool IsCharactersAvailable ()
	{
		for (int i=0; i < purchasableItems.Length; i++) {
			GameObject go = purchasableItems [i];
			if (!IStore.IsPurchased (go.name))
				return true;
		}
		return false;
	}

	public void UnlockRandomCharacter ()
	{
		bool isCharacterSelected = false;
		while (!isCharacterSelected) {
			int random = GameBehaviour.UniqueRandomNumber (purchasableItems.Length, randomCharacterUniquelist);
			GameObject go = purchasableItems [random];
			// Index 0 is never unlocked here; the loop keeps drawing until an unowned character
			// turns up, and that pick also becomes the saved selection.
			if (!IStore.IsPurchased (go.name) && random != 0) {
				BonusCurrency.Instance.UnlockCharacter (go);
				isCharacterSelected = true;
				PlayerPrefs.SetString (KEY_PLAYER, go.name);
				break;
			}
		}
	}

	public string GetLastSelectedPlayer ()
	{
		return PlayerPrefs.GetString (KEY_PLAYER);
	}

	public static void SelectPlayer (PlayerInfo playerInfo)
	{
		PlayerPrefs.SetString (KEY_PLAYER, playerInfo.gameObject.name);
	}
}
