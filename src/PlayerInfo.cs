/*
 * One character card on the purchase page: it carries its id, highlight sprites and child objects,
 * and on tap buys or selects the character through IStore and PlayerPurchaseManager. Ownership is
 * looked up by the GameObject's name, which is passed to IStore as the item ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour {

	public int id;
	public Sprite selectedSprite, deslectedSprite;
	public Image bg;
	public GameObject playerParticle, playerDestroyParticle;
	public SpriteRenderer playerMainSprite;
	public GameObject itemImage, price, lockedItemImage;
	
	
	public void SetRenderer (Character character)
	{
		itemImage.GetComponent<SpriteRenderer> ().sprite = character.Sprite;
	}

	/// <summary>
	/// Buys or selects, then, once this card is owned, clears every highlight and highlights it.
	/// </summary>
	public void Select ()
	{
		AudioManager.Instance.PlayAudio (AudioType.buttonSound);
		Buy ();
		if (IStore.IsPurchased (gameObject.name)) {
			DeselectAll ();
			bg.sprite = selectedSprite;
		}
	}

	/// <summary>
	/// Resets every card in PurchasePage.players to its deselected sprite, so Select can then
	/// highlight just one.
	/// </summary>
	public void DeselectAll ()
	{
		for (int i = 0; i < PurchasePage.players.Count; i++) {
			GameObject go = PurchasePage.players [i];
			PlayerInfo pinfo = go.GetComponent<PlayerInfo> ();
			pinfo.bg.sprite = pinfo.deslectedSprite;
		}
	}

	/// <summary>
	/// An owned card is simply selected; otherwise a balance of at least 100 buys, unlocks and
	/// selects it, and a lower balance only calls Shaker's Shake.
	/// </summary>
	void Buy ()
	{
		if (IStore.IsPurchased (gameObject.name)) {
			PlayerPurchaseManager.SelectPlayer (this);
		} else {
			if (IStore.GetBalance ("vc") >= 100) {
				IStore.Buy (gameObject.name);
				PurchasePage.SetPlayerStatus (this, true);
				PlayerPurchaseManager.SelectPlayer (this);
			} else {
				Shaker.Instance.Shake ();
			}
		}
	}
}
