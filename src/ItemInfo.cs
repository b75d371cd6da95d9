/*
 * Holds references to one shop item's sprites, background, price and locked image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour {
	public GameObject mainSprite;
	public Image bg;
	public GameObject itemImage, price, lockedItemImage;
}
